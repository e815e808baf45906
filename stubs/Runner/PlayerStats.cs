// Running-game stand-in: the player's statistics, which are not in these sources. It holds the
// total play time that the login sets.
/// <summary>
/// The player's statistics over all runs.
/// </summary>
public class PlayerStats
{
	/// <summary>
	/// Seconds played in all, as the server counts them.
	/// </summary>
	public static long TotalPlayTime { get; set; }
}
