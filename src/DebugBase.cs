using UnityEngine;

/// <summary>
/// Base of the in-game debug menus: which menu is open (one at a time), and the game's pause
/// while it is. The layout helpers come from TestBoot_TestBase.
/// </summary>
public class DebugBase : TestBoot_TestBase
{
	/// <summary>
	/// The debug menu that is open.
	/// </summary>
	public enum Mode
	{
		None,
		Purchase,
	}

	private static Mode s_mode = Mode.None;
	private static bool s_isPaused = false;
	private static float s_pausedTimeScale = 1.0f;

	/// <summary>
	/// True while the given menu is open.
	/// </summary>
	public bool IsMode(Mode mode)
	{
		return s_mode == mode;
	}

	/// <summary>
	/// Opens a menu. With pause the game stops (Time.timeScale 0) until ResetMode(true).
	/// </summary>
	public static void SetMode(Mode mode, bool pause)
	{
		s_mode = mode;
		if (pause && !s_isPaused)
		{
			s_isPaused = true;
			s_pausedTimeScale = Time.timeScale;
			Time.timeScale = 0.0f;
		}
	}

	/// <summary>
	/// Closes the open menu. With resume the game runs again at the time scale it had before the
	/// pause.
	/// </summary>
	public static void ResetMode(bool resume)
	{
		s_mode = Mode.None;
		if (resume && s_isPaused)
		{
			s_isPaused = false;
			Time.timeScale = s_pausedTimeScale;
		}
	}
}
