using System;
using Belletra;
using UnityEngine;

/// <summary>
/// The event energy: how many event runs the player may start. Below the maximum a point comes
/// back each refresh time the server set at login (SettingState.m_energyRefreshTime, seconds);
/// points above it stay. The count and the time of the next point are kept on the device, so
/// points come back while the game is closed, and a first start finds the energy full.
/// </summary>
public static class EnergyStorage
{
	const string COUNT_KEY = "EventEnergyCount";
	const string RENEWS_AT_KEY = "EventEnergyRenewsAt";

	public static int CountEvent
	{
		get { return PlayerPrefs.GetInt(COUNT_KEY, 0); }
	}

	/// <summary>
	/// When the next point comes back (local time).
	/// </summary>
	public static DateTime RenewsAtEvent
	{
		get { return Utility.GetLocalDateTime(RenewsAtUnixTime()); }
	}

	/// <summary>
	/// Adds the points that came back by now, one a refresh time, until the count reaches
	/// maxEnergy.
	/// </summary>
	public static void UpdateEventEnergy(int maxEnergy)
	{
		int count = CountEvent;
		long renewsAt = RenewsAtUnixTime();
		long now = Utility.GetCurrentUnixTime();
		if (count >= maxEnergy || renewsAt > now)
		{
			return;
		}
		while (count < maxEnergy && renewsAt <= now)
		{
			count++;
			renewsAt += ServerInterface.SettingState.m_energyRefreshTime;
		}
		PlayerPrefs.SetInt(COUNT_KEY, count);
		PlayerPrefs.SetString(RENEWS_AT_KEY, renewsAt.ToString());
		PlayerPrefs.Save();
	}

	static long RenewsAtUnixTime()
	{
		return long.Parse(PlayerPrefs.GetString(RENEWS_AT_KEY, "0"));
	}
}
