// Part of the engine stand-in: stands in for the engine's Texture2D.
namespace UnityEngine
{
	/// <summary>A 2D image of a given size (its pixels are not kept).</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height)
		{
		}
	}
}
