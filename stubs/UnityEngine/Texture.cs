// Part of the engine stand-in: stands in for the engine's Texture.
namespace UnityEngine
{
	/// <summary>An image: its size in pixels.</summary>
	public class Texture : Object
	{
		internal Texture(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; private set; }
		public int height { get; private set; }
	}
}
