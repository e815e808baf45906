// Running-game stand-in: the head start (the rocket dash at a run's start), which is not in these
// sources. No head start runs here, so a sudden death is always allowed.
/// <summary>
/// Watches the head start's dash.
/// </summary>
public class HeadstartMonitor
{
	/// <summary>
	/// The kind of dash that "OnRocketDashStart" and "OnRocketDashEnd" carry; no value is named
	/// by these sources.
	/// </summary>
	public enum Type
	{
	}

	private static HeadstartMonitor s_instance;

	/// <summary>
	/// The one monitor, made on first use.
	/// </summary>
	public static HeadstartMonitor instance()
	{
		if (s_instance == null)
		{
			s_instance = new HeadstartMonitor();
		}
		return s_instance;
	}

	/// <summary>
	/// The player may be killed now (not during a head start's dash).
	/// </summary>
	public bool IsAbleSuddenDeath()
	{
		return true;
	}
}
