// Running-game stand-in: the run's score keeping, which is not in these sources. It holds what the
// running game counts and the HUD, the mission manager and the result window read.
/// <summary>
/// The counts of the run under way.
/// </summary>
public static class ScoreTracker
{
	/// <summary>
	/// The counted player stats, indexes of PlayerStats.m_trackedStats (the result window reads
	/// the destroyed enemies at index 2).
	/// </summary>
	public enum eTrackedStat
	{
		Crabmeat,
		SpikeHurts,
		EnemyDestroyed,
	}

	public static long Score { get; set; }

	/// <summary>
	/// The score as the result shows it (the same count here).
	/// </summary>
	public static long CurrentScore
	{
		get { return Score; }
	}

	public static int PearlCount { get; set; }

	/// <summary>
	/// Metres run.
	/// </summary>
	public static float SonicDistanceTravelled { get; set; }

	/// <summary>
	/// Seconds run.
	/// </summary>
	public static float SonicRunningTime { get; set; }
}
