using System.Collections;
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

	/// <summary>
	/// Frame time that goes on while the run is paused in game (a tutorial popup), for what
	/// counts down during that pause.
	/// </summary>
	public static float DeltaPauseInGame
	{
		get { return Time.unscaledDeltaTime; }
	}

	/// <summary>
	/// Waits that many seconds of unscaled time (a coroutine to yield on).
	/// </summary>
	public static IEnumerator WaitForSeconds(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end)
		{
			yield return null;
		}
	}
}
