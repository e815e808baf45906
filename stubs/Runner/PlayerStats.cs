// Running-game stand-in: the player's statistics, which are not in these sources. It holds the
// total play time that the login sets and the counts of the run under way.
/// <summary>
/// The player's statistics over all runs, and those of the current run.
/// </summary>
public class PlayerStats
{
	private static PlayerStats s_current;

	/// <summary>
	/// The current run's counts, indexed by ScoreTracker.eTrackedStat.
	/// </summary>
	public int[] m_trackedStats = new int[System.Enum.GetValues(typeof(ScoreTracker.eTrackedStat)).Length];

	/// <summary>
	/// Seconds played in all, as the server counts them.
	/// </summary>
	public static long TotalPlayTime { get; set; }

	/// <summary>
	/// The stats of the run under way, made on first use.
	/// </summary>
	public static PlayerStats GetCurrentStats()
	{
		if (s_current == null)
		{
			s_current = new PlayerStats();
		}
		return s_current;
	}
}
