using System.Collections.Generic;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The event energy panel: its tokens and countdown, and the start of a run for the mode played,
/// answered by the game-server stand-in.
/// </summary>
public class HomeEnergyTests : ServerTests
{
	/// <summary>
	/// The button the panel replays once the server agreed to the start.
	/// </summary>
	class StartTrigger : MonoBehaviour
	{
		public int m_clicks;

		void OnClick()
		{
			m_clicks++;
		}
	}

	class Requests
	{
		public object[] m_mission;
		public object[] m_multi;

		void Event_ServerMissionStart(List<int> modifiers, int missionId, int characterId)
		{
			m_mission = new object[] { modifiers, missionId, characterId };
		}

		void Event_ServerMultiStart(int characterId, int hirobaId)
		{
			m_multi = new object[] { characterId, hirobaId };
		}
	}

	MenuEventEnergyPanel m_panel;
	UILabel m_time;
	UISprite[] m_tokens = new UISprite[5];
	StartTrigger m_trigger;
	GameObject m_startButton;

	/// <summary>
	/// A logged-in player on the menus with the error watcher, and the panel with five tokens
	/// and its start button, the saved energy given.
	/// </summary>
	void Boot(int energy, long renewsIn)
	{
		MenuTests.ResetStatics();
		MenuTests.BootMenus();
		Set(Add<CommunicationErrorWatcher>(), "m_dialogProperties", Add<ErrorDialogProperties>());
		Login();
		CharacterManager.SetCurrentCharacterId(Constants.MakeId(Constants.ID_TYPE_CHARACTER, 0));
		PlayerPrefs.SetInt("EventEnergyCount", energy);
		PlayerPrefs.SetString("EventEnergyRenewsAt", (Utility.GetCurrentUnixTime() + renewsIn).ToString());

		GameObject go = new GameObject("EnergyPanel");
		go.SetActive(false);
		m_panel = go.AddComponent<MenuEventEnergyPanel>();
		m_time = AddChild<UILabel>(m_panel);
		for (int i = 0; i < m_tokens.Length; i++)
		{
			m_tokens[i] = AddChild<UISprite>(m_panel);
		}
		m_trigger = AddChild<StartTrigger>(m_panel);
		Set(m_panel, "m_timeCountLabel", m_time);
		Set(m_panel, "m_tokenSprite", m_tokens);
		Set(m_panel, "m_startGameTrigger", m_trigger.gameObject);
		Set(m_panel, "m_animSparkle", AddChild<Animation>(m_panel));
		UIButtonMessage start = AddChild<UILabel>(m_panel, "Start").gameObject.AddComponent<UIButtonMessage>();
		start.target = go;
		start.functionName = "RequestStartGame";
		m_startButton = start.gameObject;
		go.SetActive(true);
		Frames(2);
	}

	/// <summary>
	/// Puts the game mode back to the mission mode that other tests take as given.
	/// </summary>
	public override void Dispose()
	{
		GameState.SetGameMode(GameState.GameMode.Mission);
		base.Dispose();
	}

	[Fact]
	public void ThePanelCountsDownAndItsStartButtonStartsTheEventRun()
	{
		Boot(2, 630);
		Assert.Equal(new[] { true, true, false, false, false }, System.Array.ConvertAll(m_tokens, t => t.enabled));
		Assert.Matches("^0:10:(29|30)$", m_time.text);

		GameState.SetGameMode(GameState.GameMode.Event);
		m_startButton.SendMessage("OnClick");
		Assert.True(DialogStack.GetDialogTrigger(DialogStack.Type.ServerInfo).Visible);
		Assert.Equal(0, m_trigger.m_clicks);
		Until(() => m_trigger.m_clicks > 0);
		Assert.True(m_replies.Has("ServerEventStart_Succeeded"));
		Assert.Equal(1, m_trigger.m_clicks);
	}

	[Fact]
	public void ASurplusShowsAsPlusAFullCountHidesTheTimeAndEachModeSendsItsStart()
	{
		Boot(7, -10);
		Assert.Equal("+2", m_time.text);
		Assert.All(m_tokens, t => Assert.True(t.enabled));
		PlayerPrefs.SetInt("EventEnergyCount", 5);
		Frames(31);
		Assert.False(m_time.enabled);

		// Below the maximum, the points due since the saved time come back, one each 600 s.
		PlayerPrefs.SetInt("EventEnergyCount", 1);
		PlayerPrefs.SetString("EventEnergyRenewsAt", (Utility.GetCurrentUnixTime() - 700).ToString());
		Frames(31);
		Assert.Equal(3, EnergyStorage.CountEvent);
		Assert.Matches("^0:08:(19|20)$", m_time.text);

		Requests requests = new Requests();
		EventDispatch.RegisterInterest(new[] { "ServerMissionStart", "ServerMultiStart" }, requests);
		Add<MissionManager>();
		Add<MultiplayManager>();
		Frames(1);
		GameState.SetGameMode(GameState.GameMode.Multiplay);
		m_startButton.SendMessage("OnClick");
		Assert.Equal(new object[] { 300000, 0 }, requests.m_multi);
		GameState.SetGameMode(GameState.GameMode.Mission);
		m_startButton.SendMessage("OnClick");
		Assert.Equal(new object[] { null, 0, 300000 }, requests.m_mission);
	}
}
