using UnityEngine;

/// <summary>
/// Frame time that ignores Time.timeScale, for menus that keep moving while the game is slowed
/// or paused.
/// </summary>
public static class IndependantTimeDelta
{
	public static float Delta
	{
		get { return Time.unscaledDeltaTime; }
	}
}
