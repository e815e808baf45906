/*
 * Checks the mission number and status and the result window for mission, event and multiplay
 * runs, with the requests going to the test server. The constructor boots the menus, clears and
 * creates the managers and seeds the run's static score, ring and stat values. AddResultPage
 * builds the result window by hand, setting its private fields. Each test logs in, starts its mode
 * on the server, shows the page and answers the popups in order with Ok, which checks their texts
 * and presses OK. Counter reads the nine counters by index.
 */
using System.Collections.Generic;
using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The mission number and status, and the end-of-run result window for a mission, an event and a
/// multiplay run, posting to the game-server stand-in.
/// </summary>
public class ResultTests : ServerTests
{
	private const int Sonic = 300000;

	MissionManager m_mission;
	MenuResultScore[] m_scores;

	public ResultTests()
	{
		MenuTests.ResetStatics();
		MenuTests.BootMenus();
		// Statics are cleared before Create, so each test starts with fresh managers.
		foreach (System.Type type in new[] { typeof(DbManager), typeof(MissionManager), typeof(MultiplayManager), typeof(PlayerStats), typeof(SonicSplineTracker), typeof(TutorialSystem) })
		{
			ClearStatics(type);
		}
		DbManager.Create();
		DbManager.Instance.DefaultDownload();
		// The run values the counters later show: after the count the clear test expects 600, 65,
		// 3, 7, 4, 50, 0, 1,234 and 1,234, so distance and time appear without their fractions.
		ScoreTracker.Score = 1234;
		ScoreTracker.PearlCount = 7;
		ScoreTracker.SonicDistanceTravelled = 600.5f;
		ScoreTracker.SonicRunningTime = 65.5f;
		// The chained assignment sets all three ring values to 50.
		RingStorage.HeldRingsView = RingStorage.RunFinalHeldRings = RingStorage.AllPickupRing = 50;
		PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.EnemyDestroyed] = 4;
		Add<SonicSplineTracker>().Handling.SpeedLevel = 3;
		m_mission = Add<MissionManager>();
		// A watcher with its own dialog gives failed requests somewhere to show.
		Set(Add<CommunicationErrorWatcher>(), "m_dialogProperties", Add<ErrorDialogProperties>());
	}

	static UILabel Label(Component parent)
	{
		return NGUITools.AddChild<UILabel>(parent.gameObject);
	}

	static UISprite[] Sprites(Component parent)
	{
		return new[] { NGUITools.AddChild<UISprite>(parent.gameObject), NGUITools.AddChild<UISprite>(parent.gameObject), NGUITools.AddChild<UISprite>(parent.gameObject) };
	}

	/// <summary>
	/// The status as the scene holds it: best score, failure text, stars got and not, terms texts,
	/// and the star sprites whose scale tweens (group i) play on the status's OnClick,
	/// OnDoubleClick and OnPress(true).
	/// </summary>
	static MenuMissionStatus AddStatus(GameObject parent)
	{
		MenuMissionStatus status = NGUITools.AddChild<MenuMissionStatus>(parent);
		GameObject best = NGUITools.AddChild(status.gameObject);
		Set(status, "m_bestScoreObj", best);
		Set(status, "m_bestScoreText", Label(best.transform));
		Set(status, "m_failedText", Label(status));
		GameObject stars = NGUITools.AddChild(status.gameObject);
		Set(status, "m_starObj", stars);
		Set(status, "m_starAlready", Sprites(stars.transform));
		Set(status, "m_starNone", Sprites(stars.transform));
		Set(status, "m_termsText", new[] { Label(status), Label(status), Label(status) });
		UISprite[] animated = Sprites(stars.transform);
		Set(status, "m_starSprite", animated);
		// For each of the three stars, a play tween on the status uses trigger value i and tween
		// group i to start that star's scale tween. The tween starts disabled so it runs only when
		// played, lasts 0.3 s, and calls OnTweenFinishedStar on the status when it ends.
		for (int i = 0; i < 3; i++)
		{
			UIPlayTween play = status.gameObject.AddComponent<UIPlayTween>();
			play.trigger = (UIPlayTween.Trigger)i;
			play.tweenTarget = animated[i].gameObject;
			play.tweenGroup = i;
			TweenScale tween = animated[i].gameObject.AddComponent<TweenScale>();
			tween.enabled = false;
			tween.tweenGroup = i;
			tween.duration = 0.3f;
			tween.eventReceiver = status.gameObject;
			tween.callWhenFinished = "OnTweenFinishedStar";
		}
		return status;
	}

	/// <summary>
	/// The result window as the scene holds it, on its page: nine counters, the two- and
	/// three-button rows (OK; OK and Next), Retry (or its blank face), Skip, the Leaderboard button,
	/// the titles, the best row, the mission, event and multiplay status; and the Leaderboard page.
	/// </summary>
	GuiTrigger AddResultPage()
	{
		GuiTrigger page = Add<GuiTrigger>("Result");
		GameObject panel = NGUITools.AddChild(page.gameObject);
		// The panel stays inactive until the page shows.
		panel.SetActive(false);
		MenuResultWindow window = panel.AddComponent<MenuResultWindow>();
		m_scores = new MenuResultScore[9];
		for (int i = 0; i < m_scores.Length; i++)
		{
			m_scores[i] = NGUITools.AddChild<MenuResultScore>(panel);
			Set(m_scores[i], "m_number", Label(m_scores[i]));
			Set(m_scores[i], "m_effect", NGUITools.AddChild(m_scores[i].gameObject));
		}
		Set(window, "m_scoreCounter", m_scores);
		GameObject[] rows = { NGUITools.AddChild(panel), NGUITools.AddChild(panel) };
		PopupBase.AddButton(rows[0], "OK", panel, "Trigger_OkButton");
		PopupBase.AddButton(rows[1], "OK", panel, "Trigger_OkButton");
		PopupBase.AddButton(rows[1], "Next", panel, "Trigger_NextButton");
		Set(window, "m_buttonObject", rows);
		MenuButtonChange retry = NGUITools.AddChild<MenuButtonChange>(panel);
		// The two faces of the retry switch are the Retry button and a blank object.
		Set(retry, "m_buttons", new[] { PopupBase.AddButton(retry.gameObject, "Retry", panel, "Trigger_RetryButton"), NGUITools.AddChild(retry.gameObject) });
		Set(window, "m_retryButton", retry);
		Set(window, "m_skipButton", PopupBase.AddButton(panel, "Skip", panel, "Trigger_SkipResultsScreen"));
		Set(window, "m_eventRankingButton", PopupBase.AddButton(panel, "Leaderboard", panel, "Trigger_RankingButton"));
		Set(window, "m_titleText", Label(panel.transform));
		Set(window, "m_titleTextSys", Label(panel.transform).gameObject.AddComponent<UISysFontSetting>());
		Set(window, "m_bestScoreObj", NGUITools.AddChild(panel));
		// A linear curve from 0 to 1, so the counters count up evenly to their values.
		Set(window, "m_scoreCountCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
		Set(window, "m_missionStatus", AddStatus(panel));
		MenuEventStatus eventStatus = NGUITools.AddChild<MenuEventStatus>(panel);
		Set(eventStatus, "m_pointText", Label(eventStatus));
		Set(eventStatus, "m_bestCaption", NGUITools.AddChild(eventStatus.gameObject));
		Set(eventStatus, "m_totalCaption", NGUITools.AddChild(eventStatus.gameObject));
		Set(window, "m_eventStatus", eventStatus);
		MenuMultiplayStatus multiStatus = NGUITools.AddChild<MenuMultiplayStatus>(panel);
		Set(multiStatus, "m_typeText", Label(multiStatus));
		Set(window, "m_multiStatus", multiStatus);
		// A Leaderboard page under MenuStack gives the Leaderboard button a page to open.
		NGUITools.AddChild<GuiTrigger>(MenuStack.Instance.gameObject).name = "Leaderboard";
		Frames(1);
		return page;
	}

	string Counter(int index)
	{
		return Get<UILabel>(m_scores[index], "m_number").text;
	}

	/// <summary>
	/// Waits for the popup of that type, checks it shows the texts, then presses its OK.
	/// </summary>
	internal static void Ok(DialogStack.Type type, params string[] texts)
	{
		GuiTrigger dialog = DialogStack.GetDialogTrigger(type);
		// Waits for the end of the transition too, so the labels hold their final texts.
		Until(() => dialog.Visible && !dialog.Transition);
		UILabel[] labels = dialog.Panel.GetComponentsInChildren<UILabel>();
		// Except leaves the expected texts that no label shows; an empty result means all of them
		// are shown.
		Assert.Empty(texts.Except(labels.Select(l => l.text)));
		// First throws when the popup has no OK label.
		labels.First(l => l.text == "OK").SendMessage("OnClick");
		Frames(MenuTests.SETTLE);
	}

	/// <summary>
	/// Mission 1's terms text of a grade: run 500 m; with Tails; to speed level 3.
	/// </summary>
	static string Terms(int grade)
	{
		// Grade is 1-based: 1 is the distance term, 2 is Tails, 3 is speed level 3.
		return new[] { MenuTests.Text("MISSION_TERMS_001"), string.Format(MenuTests.Text("MISSION_TERMS_STAR2"), MenuTests.Text("CHARACTER_TAILS")), string.Format(MenuTests.Text("MISSION_TERMS_STAR3"), 3) }[grade - 1];
	}

	static string Reward(int grade, int num)
	{
		return string.Format(MenuTests.Text("DIALOG_GET_REWARD_MISSION"), Terms(grade), num);
	}

	/// <summary>
	/// Mission 1 (distance 500) run with 600 m, the speed level 3 of star 3, and played to the clear.
	/// </summary>
	void RunMission()
	{
		Succeeds("ServerGetMapData", 1);
		Succeeds("ServerMissionStart", null, 1, Sonic);
		GameState.SetGameMode(GameState.GameMode.Mission);
		m_mission.SetNumber(1);
		m_mission.StartMission();
		EventDispatch.GenerateEvent("OnNewGameStarted");
		Frames(1);
		// The mission completes on the new-game event because the seeded run already meets all of
		// its terms.
		Assert.True(m_mission.IsComplete);
	}

	[Fact]
	public void TheNumberAndStatusShowTheMissionItsStarsTermsAndFailure()
	{
		GameObject page = new GameObject("Page");
		page.SetActive(false);
		MenuMissionNumber number = page.AddComponent<MenuMissionNumber>();
		NumImage[] images = { MapTests.Digits(page), MapTests.Digits(page), MapTests.Digits(page) };
		Set(number, "m_numImage", images);
		page.SetActive(true);
		foreach (int n in new[] { 7, 42, 123 })
		{
			number.Setting(n);
			// Exactly one image is active, at the digit count minus one: 7 uses index 0, 42 index
			// 1 and 123 index 2.
			Assert.Equal(new[] { n.ToString().Length - 1 }, Enumerable.Range(0, 3).Where(i => images[i].gameObject.activeSelf));
			Assert.Equal(n, images[n.ToString().Length - 1].Num);
		}

		MenuMissionStatus status = AddStatus(page);
		status.Setting(1, 5000, 5);
		Assert.Equal("5,000", Get<UILabel>(status, "m_bestScoreText").text);
		// Flags 5 (binary 101) mark stars 1 and 3 as already got.
		Assert.Equal(new[] { true, false, true }, Get<UISprite[]>(status, "m_starAlready").Select(s => s.enabled));
		Assert.Equal(new[] { Terms(1), Terms(2), Terms(3) }, Get<UILabel[]>(status, "m_termsText").Select(l => l.text));
		status.StartStarAnimation(1);
		Assert.False(status.IsFinishStarAnimation(1));
		Frames(12);
		// After its animation only the played star's sprite is enabled; star 0 was not played and
		// stays disabled.
		Assert.True(status.IsFinishStarAnimation(1) && Get<UISprite[]>(status, "m_starSprite")[1].enabled);
		Assert.False(Get<UISprite[]>(status, "m_starSprite")[0].enabled);

		m_mission.SetNumber(1);
		status.Setting(1, -1, MissionManager.emType.Distance);
		// A score of -1 means a failed run: stars and best score hide and the failure text follows
		// the type.
		Assert.False(Get<GameObject>(status, "m_starObj").activeSelf || Get<GameObject>(status, "m_bestScoreObj").activeSelf);
		Assert.Equal(MenuTests.Text("MISSION_FAILED_OVER_DISTANCE"), Get<UILabel>(status, "m_failedText").text);
		status.Setting(1, -1, MissionManager.emType.Death);
		Assert.Equal(MenuTests.Text("MISSION_FAILED_DEATH"), Get<UILabel>(status, "m_failedText").text);
	}

	[Fact]
	public void AClearedMissionIsPostedCountedStarredRewardedAndLeadsToTheNext()
	{
		// Making the mission release a character is what brings up the unlock popup on clear.
		m_world.Maps[0].Missions[0].ReleaseCharacter = 2;
		GameServer.User user = Login();
		RunMission();
		GuiTrigger page = AddResultPage();
		page.Show(false);
		Frames(15);
		Assert.NotEqual("0", Counter(7));
		// After 15 frames counter 7 is counting, so it is neither 0 nor its final value.
		Assert.NotEqual("1,234", Counter(7));

		Ok(DialogStack.Type.RewardPopup, MenuTests.Text("RESULT_UNLOCK_CHARA"));
		Assert.Equal(new[] { "600", "65", "3", "7", "4", "50", "0", "1,234", "1,234" }, Enumerable.Range(0, 9).Select(Counter));
		Assert.Equal(new[] { true, false, true }, Get<UISprite[]>(Get<MenuMissionStatus>(page.Panel.GetComponent<MenuResultWindow>(), "m_missionStatus"), "m_starSprite").Select(s => s.enabled));
		Assert.Equal(1234L, user.MissionProgress(1).BestScore);
		// The clear rewards come next, one for each star earned in this run, with its count.
		Ok(DialogStack.Type.RewardPopup, Reward(1, 100));
		Ok(DialogStack.Type.RewardPopup, Reward(3, 1));
		Ok(DialogStack.Type.MessagePopup, MenuTests.Text("TUTORIAL_MISSION_RESULT"));
		Until(() => MenuTests.Button("Next") != null);
		// The result tip is recorded on the server and turns the tutorial system off.
		Assert.Contains(9, user.CompletedTutorials);
		Assert.False(TutorialSystem.instance().IsValid);

		MenuTests.Press("Next");
		Ok(DialogStack.Type.Mission, "2");
		// Next moves the mission and the retry setting to mission 2, hides the page and restores
		// normal time.
		Assert.Equal(2, GameState.GetRetrySetting());
		Assert.Equal(2, m_mission.Number);
		Assert.False(page.Visible);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AnEventRunEarnsATitleShowsItsBestAndOpensTheLeaderboard()
	{
		Login();
		Succeeds("ServerEventStart", Sonic);
		GameState.SetGameMode(GameState.GameMode.Event);
		ScoreTracker.Score = 1500;
		GuiTrigger page = AddResultPage();
		page.Show(false);

		// The event run earns a title, announced before the counters.
		Ok(DialogStack.Type.RewardPopup, MenuTests.Text("TITLE_NAME_002"), MenuTests.Text("RESULT_UNLOCK_TITLE"));
		Assert.Equal("1,500", Counter(8));
		// The effect of counter 7 is shown for this run.
		Assert.True(Get<GameObject>(m_scores[7], "m_effect").activeSelf);
		Assert.Equal(1500, ServerInterface.EventState.eventData.point);
		Assert.Equal("1,500", Get<UILabel>(page.Panel.GetComponentInChildren<MenuEventStatus>(), "m_pointText").text);
		MenuTests.Press("Leaderboard");
		Assert.True(MenuStack.Instance.GetComponentsInChildren<GuiTrigger>().Single(t => t.name == "Leaderboard").Visible);
		MenuTests.Press("Retry");
		// Retry opens the event dialog, which has no Back button.
		Assert.True(DialogStack.GetDialogTrigger(DialogStack.Type.Event).Visible && MenuTests.Button("Back") == null);
	}

	[Fact]
	public void AMultiplayRunGetsTheJoinRewardAndAnEndedRoomStillFinishesWithoutRetry()
	{
		Login();
		Succeeds("ServerGetHirobaData", 1, 1);
		Succeeds("ServerMultiStart", Sonic, 1);
		GameState.SetGameMode(GameState.GameMode.Multiplay);
		Set(Add<MultiplayManager>(), "m_hirobaId", 1);
		GuiTrigger page = AddResultPage();
		page.Show(false);

		// The ranking popup lists the room, the run's score and 500.
		Ok(DialogStack.Type.RankingPopup, "Room 1", "1,234", "500");
		Until(() => MenuTests.Button("OK") != null);
		Assert.Equal("50", Counter(5));
		MenuTests.Press("Retry");
		Ok(DialogStack.Type.Multiplay, "Room 1");
		Assert.True(GameState.IsRetry);
		Assert.False(page.Visible);

		// With the room ended, showing the result again brings up the ended-room message and
		// leaves out Retry, and OK returns to the menu mode.
		m_world.Rooms[0].End = 0;
		page.Show(false);
		Ok(DialogStack.Type.MessagePopup, MenuTests.Text("MULTIPLAY_ERROR_ALREADY_END_RESULT"));
		Until(() => MenuTests.Button("OK") != null);
		Assert.Null(MenuTests.Button("Retry"));
		MenuTests.Press("OK");
		Assert.False(page.Visible);
		Assert.Equal(GameState.Mode.Menu, GameState.GetMode());
	}

	[Fact]
	public void TheMissionItemRewardComesLastAndItsTipFollows()
	{
		GameServer.User user = Login();
		GameState.SetGameMode(GameState.GameMode.Mission);
		m_mission.SetNumber(1);
		m_mission.ServerData = new ServerMissionData();
		AddResultPage().Show(false);
		List<ServerMissionIncentiveData> rewards = new List<ServerMissionIncentiveData>();
		foreach (int grade in new[] { 0, 1, 2 })
		{
			// Star 1 gives the mission item too; only grade 0 is the mission item's own reward.
			rewards.Add(new ServerMissionIncentiveData { m_itemId = (grade < 2) ? 120000 : GameServer.World.Rings, m_num = 100 * grade + 1, m_grade = grade });
		}
		Frames(1);
		// The post-result reply is raised directly with the three rewards and no post. Grades 1
		// and 2 show first as star rewards of 101 and 201, and the grade-0 mission item comes last
		// though it is first in the list.
		EventDispatch.GenerateEvent("ServerMissionPostResult_Succeeded", ServerInterface.PlayerState, 0, 0, rewards, 0);

		Ok(DialogStack.Type.RewardPopup, Reward(1, 101));
		Ok(DialogStack.Type.RewardPopup, Reward(2, 201));
		Ok(DialogStack.Type.RewardPopup, string.Format(MenuTests.Text("DIALOG_GET_REWARD_MISSION_ITEM"), DataMediator.GetNameById(120000)));
		Ok(DialogStack.Type.MessagePopup, MenuTests.Text("TUTORIAL_MISSION_ITEM"));
		Ok(DialogStack.Type.MessagePopup, MenuTests.Text("TUTORIAL_MISSION_RESULT"));
		Until(() => MenuTests.Button("OK") != null);
		// Both the item tip and the result tip are saved on the server.
		Assert.Equal(new[] { 8, 9 }, user.CompletedTutorials.OrderBy(id => id));
	}

	[Fact]
	public void ATipWhoseSaveFailsStillEndsInTheButtons()
	{
		Login();
		// Removing tutorial 9 from the world makes saving the result tip fail, and the window
		// still has to reach its OK button.
		m_world.TutorialIds.Remove(9);
		GameState.SetGameMode(GameState.GameMode.Mission);
		m_mission.SetNumber(1);
		m_mission.ServerData = new ServerMissionData();
		AddResultPage().Show(false);
		Frames(1);
		EventDispatch.GenerateEvent("ServerMissionPostResult_Succeeded", ServerInterface.PlayerState, 0, 0, new List<ServerMissionIncentiveData>(), 0);
		Ok(DialogStack.Type.MessagePopup, MenuTests.Text("TUTORIAL_MISSION_RESULT"));
		Until(() => MenuTests.Button("OK") != null);
	}

	[Fact]
	public void ARingEventRunCountsItsRingsIntoThePoints()
	{
		// Changes the event's type for this test; the event points then equal the 50 collected
		// rings.
		m_world.Events[0].Type = 10;
		Login();
		Succeeds("ServerEventStart", Sonic);
		GameState.SetGameMode(GameState.GameMode.Event);
		AddResultPage().Show(false);
		Until(() => MenuTests.Button("OK") != null);
		Assert.Equal("50", Counter(5));
		Assert.Equal(50, ServerInterface.EventState.eventData.point);
	}
}
