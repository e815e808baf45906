// Part of the engine stand-in: stands in for the engine's Resources, reading files under
// EngineRuntime.ResourcesPath.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>Loads assets by path: path.bytes or path.txt as a TextAsset, path.png as a Texture2D.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>The asset at path of that type, or null when there is none.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(EngineRuntime.ResourcesPath, path);
			string name = Path.GetFileName(path);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string extension in new[] { ".bytes", ".txt" })
				{
					if (File.Exists(file + extension))
					{
						return new TextAsset(File.ReadAllBytes(file + extension)) { name = name };
					}
				}
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D)) && File.Exists(file + ".png"))
			{
				byte[] png = File.ReadAllBytes(file + ".png");
				return new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
			}
			return null;
		}

		/// <summary>Nothing is cached, so nothing to free.</summary>
		public static void UnloadUnusedAssets()
		{
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		/// <summary>A 32-bit big-endian number (the PNG header's width and height).</summary>
		private static int BigEndian(byte[] bytes, int offset)
		{
			return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
		}
	}
}
