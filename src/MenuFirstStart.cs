/*
 * Marks the first-start menu as started when enabled, then waits frame by frame until no
 * GuiTrigger transition is running. After that it marks itself complete and raises
 * "ServerGetNoticeInfo". Both static flags are read through IsStarted and IsComplete, and the
 * "OnGameReset" event clears both. That event is registered once in Start, not on every enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Belletra;

public class MenuFirstStart : MenuBase<MenuFirstStart>
{
	readonly string[] mInterestEvent =
	{
	};

	private static bool mIsComplete = false;
	private static bool mIsStarted = false;
	public static bool IsStarted()
	{
		return mIsStarted;
	}
	public static bool IsComplete()
	{
		// Reports complete only while started is also set.
		return mIsStarted && mIsComplete;
	}
	
	void OnEnable()
	{
		mIsStarted = true;
		RegisterInterestEvent();
		StartCoroutine(Coroutin_BeginNextPage());
	}

	void Start()
	{
		EventDispatch.RegisterInterest("OnGameReset", this);
	}
	
	void OnDisable()
	{
		UnregisterInterestEvent();
	}

	void RegisterInterestEvent()
	{
		for (int i = mInterestEvent.Length, j = 0; j < i; j++)
		{
			string eventName = mInterestEvent[j];
			EventDispatch.RegisterInterest(eventName, this);
		}
	}
	
	void UnregisterInterestEvent()
	{
		for (int i = mInterestEvent.Length, j = 0; j < i; j++)
		{
			string eventName = mInterestEvent[j];
			EventDispatch.UnregisterInterest(eventName, this);
		}
	}

	void Event_OnGameReset()
	{
		mIsStarted    = false;
		mIsComplete = false;
	}

	IEnumerator Coroutin_BeginNextPage()
	{
		// The do-while always waits at least one frame, even when no transition is running.
		do
		{
			yield return null;
		}
		while (GuiTrigger.Transition);
		
		mIsComplete = true;

		EventDispatch.GenerateEvent("ServerGetNoticeInfo");
	}
}
