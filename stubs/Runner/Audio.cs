// Running-game stand-in: the game's audio, which is not in these sources. It keeps what its
// callers hand it.
using UnityEngine;

/// <summary>
/// The game's sound.
/// </summary>
public static class Audio
{
	static GameObject s_menuAudioRoot;
	static AudioClip s_lastClip;

	/// <summary>
	/// Takes the menu sounds from under root (the screen now shown).
	/// </summary>
	public static void UpdateMenuAudio(GameObject root)
	{
		s_menuAudioRoot = root;
	}

	/// <summary>
	/// Plays a sound once (or looped), at a pitch and volume.
	/// </summary>
	public static void PlayClip(AudioClip clip, bool loop = false, float pitch = 1f, float volume = 1f)
	{
		s_lastClip = clip;
	}
}
