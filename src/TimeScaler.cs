using UnityEngine;

/// <summary>
/// The scale of the game's time.
/// </summary>
public static class TimeScaler
{
	/// <summary>
	/// The game's time scale while a menu pauses it (0) or lets it run (1).
	/// </summary>
	public static float GamePauseScale
	{
		set { Time.timeScale = value; }
	}
}
