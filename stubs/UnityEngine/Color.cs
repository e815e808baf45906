// Part of the engine stand-in: stands in for the engine's Color.
namespace UnityEngine
{
	/// <summary>A colour: red, green, blue and alpha from 0 to 1.</summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}
}
