using System.Collections.Generic;

/// <summary>
/// The modifier items the player takes into the next run, by item id.
/// </summary>
public static class RunModifierStorage
{
	private static readonly List<int> s_useItemIDList = new List<int>();

	public static List<int> UseItemIDList
	{
		get { return s_useItemIDList; }
	}
}
