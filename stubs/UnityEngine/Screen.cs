// Part of the engine stand-in: stands in for the engine's Screen.
namespace UnityEngine
{
	/// <summary>The screen: 960 x 640 pixels.</summary>
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
