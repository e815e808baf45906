// Running-game stand-in: the game-state machine, which is not in these sources. It holds the mode
// its callers set and read, and raises the events its callers wait for.
/// <summary>
/// The game's top-level mode (menu or a run) and its resets.
/// </summary>
public class GameState
{
	public enum Mode
	{
		Menu,
		LegendaryMission,
	}

	private static Mode s_mode = Mode.Menu;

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
}
