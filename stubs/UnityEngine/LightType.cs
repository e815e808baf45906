// Part of the engine stand-in: stands in for the engine's LightType.
namespace UnityEngine
{
	/// <summary>The kinds of light.</summary>
	public enum LightType
	{
		Spot,
		Directional,
		Point,
		Area,
	}
}
