// Running-game stand-in: the game's audio, which is not in these sources. It keeps what its
// callers hand it.
using UnityEngine;

/// <summary>
/// The game's sound.
/// </summary>
public static class Audio
{
	static GameObject s_menuAudioRoot;

	/// <summary>
	/// Takes the menu sounds from under root (the screen now shown).
	/// </summary>
	public static void UpdateMenuAudio(GameObject root)
	{
		s_menuAudioRoot = root;
	}
}
