// Part of the engine stand-in: stands in for the engine's Light, with the colour and kind its callers set.
namespace UnityEngine
{
	/// <summary>A light: its colour and kind (a point light by default, as in the engine).</summary>
	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public LightType type { get; set; } = LightType.Point;
	}
}
