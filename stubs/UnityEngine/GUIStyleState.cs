// Part of the engine stand-in: stands in for the engine's GUIStyleState.
namespace UnityEngine
{
	/// <summary>One state of a GUIStyle: its background image.</summary>
	public class GUIStyleState
	{
		public Texture2D background { get; set; }
	}
}
