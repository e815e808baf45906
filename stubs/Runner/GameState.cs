// Running-game stand-in: the game-state machine, which is not in these sources. It holds the mode
// its callers set and read, and raises the events its callers wait for; on its boot-scene object
// it hears "RequestGameReset".
using UnityEngine;

/// <summary>
/// The game's top-level mode (menu or a run) and its resets.
/// </summary>
public class GameState : MonoBehaviour
{
	public enum Mode
	{
		Menu,
		LegendaryMission,
	}

	/// <summary>
	/// What a run is played for: a single-player mission, an event, or a multiplay room.
	/// </summary>
	public enum GameMode
	{
		Mission,
		Event,
		Multiplay,
	}

	private static Mode s_mode = Mode.Menu;
	private static GameMode s_gameMode = GameMode.Mission;
	private static int s_retrySetting = -1;

	/// <summary>
	/// Times the player was brought back in this run (0 in a fresh run).
	/// </summary>
	public static int ResurrectCount { get; set; }

	/// <summary>
	/// The next reset plays the mission again (or the one RetrySetting named).
	/// </summary>
	public static bool IsRetry { get; set; }

	public static GameMode GetGameMode()
	{
		return s_gameMode;
	}

	public static void SetGameMode(GameMode gameMode)
	{
		s_gameMode = gameMode;
	}

	/// <summary>
	/// The mission number a retry plays; -1 for the one just played.
	/// </summary>
	public static int GetRetrySetting()
	{
		return s_retrySetting;
	}

	/// <summary>
	/// Makes the next reset a retry that plays that mission.
	/// </summary>
	public static void RetrySetting(int missionNo)
	{
		s_retrySetting = missionNo;
		IsRetry = true;
	}

	/// <summary>
	/// Ends the run; listeners of "OnGameFinished" hear it. What the flag chooses lies in the
	/// game-state machine, which is not here.
	/// </summary>
	public static void RequestGameOver(bool flag)
	{
		EventDispatch.GenerateEvent("OnGameFinished");
	}

	public static Mode GetMode()
	{
		return s_mode;
	}

	/// <summary>
	/// Goes back to the given mode; listeners of "ResetGameState" get the mode.
	/// </summary>
	public static void RequestReset(Mode mode)
	{
		s_mode = mode;
		EventDispatch.GenerateEvent("ResetGameState", mode);
	}

	void Awake()
	{
		EventDispatch.RegisterInterest("RequestGameReset", this);
	}

	/// <summary>
	/// Resets the game: back to the menu, then "OnGameReset" to its listeners.
	/// </summary>
	void Event_RequestGameReset()
	{
		RequestReset(Mode.Menu);
		EventDispatch.GenerateEvent("OnGameReset");
	}
}
