// Part of the engine stand-in: stands in for the engine's Time, advanced by EngineRuntime.Frame.
namespace UnityEngine
{
	/// <summary>
	/// Frame time. Each frame lasts EngineRuntime.FixedStep seconds; game time is scaled by timeScale.
	/// The sums are kept in double so that, e.g., thirty steps of 1/30 reach a full second.
	/// </summary>
	public static class Time
	{
		internal static double s_time;
		internal static double s_realtime;

		/// <summary>Game time since the start (scaled).</summary>
		public static float time { get { return (float)s_time; } }

		/// <summary>Game time of the last frame (scaled).</summary>
		public static float deltaTime { get; internal set; }

		/// <summary>Length of the last frame, ignoring timeScale.</summary>
		public static float unscaledDeltaTime { get; internal set; }

		/// <summary>Frame time since the start, ignoring timeScale.</summary>
		public static float realtimeSinceStartup { get { return (float)s_realtime; } }
		public static float timeScale { get; set; } = 1f;
	}
}
