using System;
using System.Collections.Generic;
using Belletra;
using UnityEngine;

/// <summary>
/// Helpers of the in-run tests: clean run state, a mission started from the database, the run's
/// events heard, and a receiver of the NGUI messages the HUD sends.
/// </summary>
public abstract class RunTests : SceneTest
{
	/// <summary>
	/// The run's events heard, as "name args".
	/// </summary>
	protected readonly List<string> m_heard = new List<string>();

	protected RunTests()
	{
		ResetRun();
		EventDispatch.RegisterInterest(new[] { "OnInitOtherCountHUD", "OnMissionComplete", "OnMissionClearOn", "OnMissionClearOff", "RequestDisplayHUD", "OnGameFinished", "OnSonicDeath", "ChangeSpringTV" }, this);
	}

	public override void Dispose()
	{
		ResetRun();
		base.Dispose();
	}

	/// <summary>
	/// Clears what the run's classes keep, for this test and the ones after it.
	/// </summary>
	static void ResetRun()
	{
		foreach (Type type in new[] { typeof(MissionManager), typeof(DbManager), typeof(SonicSplineTracker), typeof(TrackGenerator), typeof(PlayerStats), typeof(PowerUps), typeof(DashMeter), typeof(RingAnimeTexture), typeof(BGTimeManager), typeof(IntSystem.BuildReef) })
		{
			ClearStatics(type);
		}
		ScoreTracker.Score = 0;
		ScoreTracker.PearlCount = 0;
		ScoreTracker.SonicDistanceTravelled = 0f;
		ScoreTracker.SonicRunningTime = 0f;
		GameState.SetGameMode(GameState.GameMode.Mission);
		GameState.ResurrectCount = 0;
		GameState.RetrySetting(-1);
		GameState.IsRetry = false;
		CharacterManager.SetCurrentCharacterId(Constants.MakeId(Constants.ID_TYPE_CHARACTER, 0));
	}

	/// <summary>
	/// The database read, the server's states, the player, and a mission manager running that
	/// mission (or the goals set by setUp) in a new game.
	/// </summary>
	protected static MissionManager StartMission(int no, Action<MissionManager> setUp = null)
	{
		Add<ServerInterface>();
		DbManager.Create();
		DbManager.Instance.DefaultDownload();
		Add<SonicSplineTracker>();
		MissionManager manager = Add<MissionManager>();
		if (no > 0)
		{
			manager.SetNumber(no);
		}
		if (setUp != null)
		{
			setUp(manager);
		}
		manager.StartMission();
		EventDispatch.GenerateEvent("OnNewGameStarted");
		return manager;
	}

	void Event_OnInitOtherCountHUD(int index, OtherCountHUD.emType type) { m_heard.Add("OnInitOtherCountHUD " + index + " " + type); }
	void Event_OnMissionComplete() { m_heard.Add("OnMissionComplete"); }
	void Event_OnMissionClearOn() { m_heard.Add("OnMissionClearOn"); }
	void Event_OnMissionClearOff() { m_heard.Add("OnMissionClearOff"); }
	void Event_RequestDisplayHUD(bool visible, bool instant) { m_heard.Add("RequestDisplayHUD " + visible); }
	void Event_OnGameFinished() { m_heard.Add("OnGameFinished"); }
	void Event_OnSonicDeath() { m_heard.Add("OnSonicDeath"); }
	void Event_ChangeSpringTV(Track.Lane lane, SpringTV.Type type) { m_heard.Add(type.ToString()); }

	/// <summary>
	/// Takes the NGUI messages sent to its object, as a tween or button there would; an OnClick
	/// hides m_hide (the closing animation's end).
	/// </summary>
	protected class Receiver : MonoBehaviour
	{
		public readonly List<string> m_messages = new List<string>();
		public GameObject m_hide;

		void OnClick()
		{
			m_messages.Add("OnClick");
			if (m_hide != null)
			{
				m_hide.SetActive(false);
			}
		}

		void OnDoubleClick() { m_messages.Add("OnDoubleClick"); }
		void OnPress(bool isPressed) { m_messages.Add("OnPress"); }
		void OnSelect(bool isSelected) { m_messages.Add("OnSelect"); }
	}
}
