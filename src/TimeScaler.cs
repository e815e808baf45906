using UnityEngine;

/// <summary>
/// The scale of the game's time: the in-game scale (a tutorial popup stops the run) times the
/// menus' pause scale, so that either can stop the game without undoing the other.
/// </summary>
public static class TimeScaler
{
	private static float s_scale = 1.0f;
	private static float s_gamePauseScale = 1.0f;

	/// <summary>
	/// The run's own time scale, e.g. 0 while an in-game tutorial popup shows.
	/// </summary>
	public static float Scale
	{
		set
		{
			s_scale = value;
			Time.timeScale = s_scale * s_gamePauseScale;
		}
	}

	/// <summary>
	/// The game's time scale while a menu pauses it (0) or lets it run (1).
	/// </summary>
	public static float GamePauseScale
	{
		set
		{
			s_gamePauseScale = value;
			Time.timeScale = s_scale * s_gamePauseScale;
		}
	}
}
