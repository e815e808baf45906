using UnityEngine;

/// <summary>
/// The player's saved data, kept in PlayerPrefs.
/// </summary>
public static class PropertyStore
{
	/// <summary>
	/// Reads the saved data back after login. PlayerPrefs reads its file by itself on first use,
	/// and nothing reads a saved value through this class, so there is nothing more to load.
	/// </summary>
	public static void Load()
	{
	}

	/// <summary>
	/// Deletes all of the saved data, in memory and in PlayerPrefs' file.
	/// </summary>
	public static void Clear()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}
