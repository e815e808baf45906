// Part of the engine stand-in: stands in for the engine's TextAsset.
using System.IO;

namespace UnityEngine
{
	/// <summary>A text or binary file loaded by Resources.Load.</summary>
	public class TextAsset : Object
	{
		internal TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] bytes { get; private set; }

		/// <summary>The bytes as text (UTF-8 unless a byte order mark says otherwise).</summary>
		public string text { get { return Decode(bytes); } }

		internal static string Decode(byte[] bytes)
		{
			using (StreamReader reader = new StreamReader(new MemoryStream(bytes)))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
