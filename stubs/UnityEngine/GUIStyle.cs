// Part of the engine stand-in: stands in for the engine's GUIStyle.
namespace UnityEngine
{
	/// <summary>How a GUI control looks; here only its normal state.</summary>
	public class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();
	}
}
