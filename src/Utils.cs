using System;
using UnityEngine;

/// <summary>
/// Small helpers shared by the menus.
/// </summary>
public static class Utils
{
	/// <summary>
	/// The number of names the enum T declares.
	/// </summary>
	public static int GetEnumCount<T>()
	{
		return Enum.GetNames(typeof(T)).Length;
	}

	/// <summary>
	/// True when any bit of mask is set in value.
	/// </summary>
	public static bool IsBitOn(int value, int mask)
	{
		return (value & mask) != 0;
	}

	/// <summary>
	/// The first T on the object or below it, inactive children included.
	/// </summary>
	public static T GetComponentInChildren<T>(GameObject go) where T : Component
	{
		T[] found = go.GetComponentsInChildren<T>(true);
		return found.Length > 0 ? found[0] : null;
	}
}
