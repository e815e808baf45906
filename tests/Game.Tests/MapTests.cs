using System.Collections.Generic;
using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The mission map and the menu tutorials, on the menu framework and the game-server stand-in.
/// </summary>
public class MapTests : ServerTests
{
	/// <summary>
	/// A 3 x 3 road: in from the left along row 1, down the middle, out to the right along row 7.
	/// </summary>
	MenuMileageMap[] m_maps;
	/// <summary>
	/// The object ShowWindow puts the tutorial steps on; tests read its first step's clear button
	/// and whether it is still active.
	/// </summary>
	GameObject m_tutorial;

	public MapTests()
	{
		// xUnit builds a new instance for each test, so this resets the shared static state before
		// every test.
		MenuTests.ResetStatics();
		MenuTests.BootMenus();
		foreach (System.Type type in new[] { typeof(DLCManager), typeof(DbManager), typeof(MenuMileageWindow), typeof(MenuMileageMap), typeof(MenuTutorialControler), typeof(MultiplayManager), typeof(MissionManager) })
		{
			ClearStatics(type);
		}
		// This makes the window ask the server for mission data; the cached-map test turns it off.
		MenuMileageWindow.RequestGetMissionData = true;
		MenuTutorialControler.Reset();
		DLCManager.Create();
		DbManager.Create();
		DbManager.Instance.DefaultDownload();
	}

	/// <summary>
	/// A player logged in and signed in; with onMap2, one who cleared map 1 and played its mission
	/// 2 last, with a message unread.
	/// </summary>
	GameServer.User LoginPlayer(bool onMap2)
	{
		GameServer.User user = Login();
		NoahPartyHandler.Instance.OnSignin("0");
		if (onMap2)
		{
			// Missions 1 to 3 get status 1 and mission 4 gets status 2; the clear markers the
			// first test expects on missions 1 to 3 rest on those 1s.
			for (int id = 1; id <= 4; id++)
			{
				user.MissionProgress(id).Status = (id < 4) ? 1 : 2;
			}
			user.MissionMapId = 2;
			user.PrevMissionMapId = 1;
			user.PrevMissionId = 2;
			// This one unread message is what the message badge later shows as "1".
			user.Messages.Add("hello");
		}
		// The state is pulled only after the server-side changes, so the client sees them.
		Succeeds("ServerRetrievePlayerState");
		return user;
	}

	/// <summary>
	/// A number image of one digit sprite named "num_{digit}".
	/// </summary>
	internal static NumImage Digits(GameObject parent)
	{
		NumImage digits = NGUITools.AddChild<NumImage>(parent);
		// With a single sprite only one digit can show, which is enough for map numbers 1 and 2.
		Set(digits, "m_spriteImage", new[] { NGUITools.AddChild<UISprite>(digits.gameObject) });
		Set(digits, "m_spriteNameFormat", "num_{0}");
		return digits;
	}

	/// <summary>
	/// A map: 3 x 3 chips 30 apart, each with its road sprite on its own atlas and 3 x 3 points 10
	/// apart (so the point of cell (x, y) is at (10x, -10y)), and the marker template.
	/// </summary>
	static MenuMileageMap AddMap(GameObject parent)
	{
		MenuMileageMap map = NGUITools.AddChild<MenuMileageMap>(parent);
		MenuMileageMapChip[] chips = new MenuMileageMapChip[9];
		for (int i = 0; i < 9; i++)
		{
			chips[i] = NGUITools.AddChild<MenuMileageMapChip>(map.gameObject);
			// Chip i sits at (30 × (i % 3), -30 × (i / 3)); for example chip 4, the middle one, is
			// at (30, -30).
			chips[i].transform.localPosition = new Vector3(i % 3 * 30, -(i / 3) * 30, 0);
			UISprite road = NGUITools.AddChild<UISprite>(chips[i].gameObject);
			// Each road has its own atlas and material, so the texture name of each chip can be
			// read on its own.
			road.atlas = NGUITools.AddChild<UIAtlas>(road.gameObject);
			road.atlas.spriteMaterial = new Material(string.Empty);
			Set(chips[i], "m_roadImage", road);
			GameObject[] points = Get<GameObject[]>(chips[i], "m_mapPoint");
			for (int j = 0; j < 9; j++)
			{
				points[j] = NGUITools.AddChild(chips[i].gameObject);
				// Point j sits at (10 × (j % 3), -10 × (j / 3)) inside its chip; point 4 of chip 4
				// is at (30 + 10, -30 - 10) = (40, -40), where mission 2 lands.
				points[j].transform.localPosition = new Vector3(j % 3 * 10, -(j / 3) * 10, 0);
			}
		}
		Set(map, "m_mapChip", chips);
		MenuMileageMapObject marker = NGUITools.AddChild<MenuMileageMapObject>(parent);
		marker.gameObject.SetActive(false);
		Set(marker, "m_playerMarker", NGUITools.AddChild(marker.gameObject));
		Set(marker, "m_missionButton", NGUITools.AddChild<UILabel>(marker.gameObject).gameObject);
		Set(marker, "m_incentiveMarker", NGUITools.AddChild(marker.gameObject));
		Set(marker, "m_clearMarker", NGUITools.AddChild(Get<GameObject>(marker, "m_missionButton")));
		MenuMissionNumber number = NGUITools.AddChild<MenuMissionNumber>(marker.gameObject);
		Set(number, "m_numImage", new[] { Digits(number.gameObject), Digits(number.gameObject), Digits(number.gameObject) });
		Set(marker, "m_missionNumber", number);
		Set(map, "m_eventTemplate", marker);
		return map;
	}

	/// <summary>
	/// The map page as the scene holds it: the window with its two map-number images, Next and Prev,
	/// the multiplay button and its cancel, the message and multiplay badges, the tutorial object
	/// (with the steps added to it) and the map camera over two maps. Shown at once.
	/// </summary>
	MenuMileageWindow ShowWindow(params Constants.Tutorial.emId[] tutorials)
	{
		GuiTrigger page = Add<GuiTrigger>("Map");
		GameObject panel = NGUITools.AddChild(page.gameObject);
		// The panel is inactive while the window is added and wired, so Unity runs the window's
		// Awake only when the page shows it, after every field below is set.
		panel.SetActive(false);
		MenuMileageWindow window = panel.AddComponent<MenuMileageWindow>();
		Set(window, "m_guideText", NGUITools.AddChild<UILabel>(panel));
		Set(window, "m_mapNumImage", new[] { Digits(panel), Digits(panel) });
		Set(window, "m_nextButton", PopupBase.AddButton(panel, "Next", panel, "Trigger_NextButton"));
		Set(window, "m_prevButton", PopupBase.AddButton(panel, "Prev", panel, "Trigger_PrevButton"));
		Set(window, "m_buttonObject", new[] { NGUITools.AddChild(panel), NGUITools.AddChild(panel) });
		foreach (string field in new[] { "m_messageBadge", "m_multiplayBadge" })
		{
			MenuBadge badge = NGUITools.AddChild<MenuBadge>(panel);
			NGUITools.AddChild<UILabel>(badge.gameObject);
			Set(window, field, badge);
		}
		m_tutorial = NGUITools.AddChild(panel);
		// Each requested id adds one step to the same object; with a single id, that step is the
		// object's only MenuTutorialControler.
		foreach (Constants.Tutorial.emId id in tutorials)
		{
			MenuTutorialControler step = m_tutorial.AddComponent<MenuTutorialControler>();
			Set(step, "m_tutorialId", id);
			Set(step, "m_clearButton", new List<GameObject>());
		}
		Set(window, "m_tutorialObject", m_tutorial);
		MenuMileageMapCamera camera = NGUITools.AddChild<MenuMileageMapCamera>(panel);
		camera.gameObject.AddComponent<Camera>();
		// Two maps go under the camera, but the tests read only the first, which holds the page
		// being shown.
		m_maps = new[] { AddMap(camera.gameObject), AddMap(camera.gameObject) };
		Set(camera, "m_mapObject", m_maps);
		Set(window, "m_camera", camera);
		Frames(1);
		// Show(false) opens the page without a transition.
		page.Show(false);
		return window;
	}

	List<MenuMileageMapObject> Missions()
	{
		return m_maps[0].GetMapObjectList(MenuMileageMapObject.EventType.Mission);
	}

	static Vector2 At(MenuMileageMapObject marker)
	{
		// Positions are rounded to whole units, so small float error in placement does not break
		// equality with the expected points.
		return new Vector2((float)System.Math.Round(marker.transform.localPosition.x), (float)System.Math.Round(marker.transform.localPosition.y));
	}

	void UntilShown(int mapId)
	{
		// The null check covers the frames before the server map arrives; the two extra frames let
		// the road and markers settle.
		Until(() => m_maps[0].gameObject.activeSelf && Get<ServerMissionMapData>(m_maps[0], "m_srvMissionMap")?.mapId == mapId);
		Frames(2);
	}

	[Fact]
	public void ThePlayersMapIsShownWithItsRoadAndMarkersAndPagesToTheOthers()
	{
		LoginPlayer(true);
		MenuMileageWindow window = ShowWindow();
		UntilShown(1);

		MenuMileageMapChip[] chips = Get<MenuMileageMapChip[]>(m_maps[0], "m_mapChip");
		UISprite road = Get<UISprite>(chips[1], "m_roadImage");
		Assert.Equal("map_00_lb", road.spriteName);
		Assert.Equal("510201", road.atlas.spriteMaterial.mainTexture.name);
		// Points 3, 4 and 7 are set, which are the left, middle and bottom points of chip 1 when
		// the 3 x 3 grid is counted row by row.
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 0, 0, 1, 0 }, chips[1].mapPointData);
		Assert.Equal(new[] { 1, 2, 3 }, Missions().Select(m => m.missionId));
		Assert.True(Missions().All(m => Get<GameObject>(m, "m_clearMarker").activeInHierarchy));
		// Each mission sits on the centre point of chips 0, 4 and 8: (0 + 10, -10), (30 + 10, -40)
		// and (60 + 10, -70).
		Assert.Equal(new[] { new Vector2(10, -10), new Vector2(40, -40), new Vector2(70, -70) }, Missions().Select(At));
		// The player marker stands on mission 2, the player's previous mission.
		Assert.Equal(new Vector2(40, -40), At(MenuMileageMap.Player));
		Assert.Equal("num_1", Get<UISprite[]>(Get<NumImage[]>(window, "m_mapNumImage")[0], "m_spriteImage")[0].spriteName);
		Assert.True(MenuTests.Button("Next") != null && MenuTests.Button("Prev") == null);
		MenuBadge messages = Get<MenuBadge>(window, "m_messageBadge");
		Assert.True(messages.enabled);
		Assert.Equal("1", messages.GetComponentInChildren<UILabel>().text);
		MenuBadge multiplay = Get<MenuBadge>(window, "m_multiplayBadge");
		Assert.False(multiplay.enabled);
		// The multiplay badge appears only once a notice count arrives, here 2.
		NoahPartyHandler.Instance.OnRetrieveNoticeCount("{\"count\":2}");
		Assert.True(multiplay.enabled);

		MenuTests.Press("Next");
		UntilShown(2);
		Assert.Equal("510002", Get<UISprite>(chips[0], "m_roadImage").atlas.spriteMaterial.mainTexture.name);
		Assert.Equal(new[] { 4, 5, 6 }, Missions().Select(m => m.missionId));
		// On map 2 the player marker is on the first mission's spot, (10, -10).
		Assert.Equal(new Vector2(10, -10), At(MenuMileageMap.Player));
		Assert.True(MenuTests.Button("Next") == null && MenuTests.Button("Prev") != null);
		MenuTests.Press("Prev");
		UntilShown(1);
	}

	[Fact]
	public void TheLastRankingPopupComesBeforeTheFirstTutorialWhichTheFirstMissionEnds()
	{
		GameServer.User user = LoginPlayer(false);
		// This event has already ended; in it another player scored 5,000 and this player scored
		// 4,200.
		m_world.Events.Add(new GameServer.GameEvent { Id = 2, Type = 1, Start = 0, End = 1 });
		m_world.Events[1].Points.Add("other", 5000);
		m_world.Events[1].Points.Add(user.UserId, 4200);
		Succeeds("ServerGetLastWeekRanking");
		ShowWindow(Constants.Tutorial.emId._1);
		UntilShown(1);
		Frames(40);

		Assert.False(MenuTests.Shows(MenuTests.Text("TUTORIAL_MENU01")));
		// The ranking popup shows rank 2 and the score with a thousands separator, and only after
		// it is closed does the tutorial message appear.
		ResultTests.Ok(DialogStack.Type.RankingPopup, "2", "4,200");
		Assert.Equal(0, ServerInterface.SettingState.m_beforeRank);
		ResultTests.Ok(DialogStack.Type.MessagePopup, MenuTests.Text("TUTORIAL_MENU01"));
		// Closing the tutorial message does not save the tutorial; clicking mission 1 does.
		Assert.Empty(user.CompletedTutorials);

		GameObject mission1 = Missions()[0].missionButton;
		// The step's only clear button is mission 1's button on the map.
		Assert.Same(mission1, m_tutorial.GetComponent<MenuTutorialControler>().clearButton.Single());
		mission1.SendMessage("OnClick");
		Until(() => ServerInterface.TutorialState.IsComplete(1));
		Assert.Equal(new[] { 1 }, user.CompletedTutorials);
		Assert.False(m_tutorial.activeSelf);
		Assert.False(GuiTrigger.IsButtonBlocked);
	}

	[Fact]
	public void ACachedMapIsFoundByItsIdWhereverTheListHoldsIt()
	{
		LoginPlayer(true);
		// Both maps are fetched and cached before the window opens; with the request flag off, the
		// window must find map 1 in that cache instead of asking again.
		Succeeds("ServerGetMapData", 1);
		Succeeds("ServerGetMapData", 2);
		ServerInterface.PlayerState.m_missionMapId = 1;
		MenuMileageWindow.RequestGetMissionData = false;

		ShowWindow();
		UntilShown(1);
		Assert.Equal(new[] { 1, 2, 3 }, Missions().Select(m => m.missionId));
	}

	[Fact]
	public void ATutorialStepShowsItsMarkersBlocksTheOtherButtonsAndChainsTheNext()
	{
		GameServer.User user = LoginPlayer(false);
		GameObject menu = new GameObject("Menu");
		GameObject arrow = NGUITools.AddChild(menu);
		arrow.SetActive(false);
		GameObject shop = PopupBase.AddButton(menu, "Shop", menu, "Trigger_Shop");
		GuiButtonBlocker blocker = shop.AddComponent<GuiButtonBlocker>();
		GameObject play = PopupBase.AddButton(menu, "Play", menu, "Trigger_Play");
		MenuTutorialControler next = Add<MenuTutorialControler>("Step6");
		Set(next, "m_tutorialId", Constants.Tutorial.emId._6);
		Set(next, "m_clearButton", new List<GameObject>());
		MenuTutorialControler step = Add<MenuTutorialControler>("Step5");
		Set(step, "m_tutorialId", Constants.Tutorial.emId._5);
		Set(step, "m_enableObject", new[] { arrow });
		Set(step, "m_disableButton", new List<GuiButtonBlocker> { blocker });
		Set(step, "m_clearButton", new List<GameObject> { play });
		Set(step, "m_nextTutorial", next);
		// Check is true before the step runs and false once the step is cleared.
		Assert.True(step.Check());

		step.StartTutorial();
		Assert.True(arrow.activeSelf);
		// Starting the step shows its arrow and disables the guarded Shop button.
		Assert.False(shop.GetComponent<UIButtonMessage>().enabled);
		ResultTests.Ok(DialogStack.Type.MessagePopup, MenuTests.Text("TUTORIAL_MENU05"));
		Assert.True(arrow.activeSelf);
		// Play is the step's clear button: pressing it hides the arrow, lifts the block on Shop
		// and starts step 6.
		MenuTests.Press("Play");
		Assert.False(arrow.activeSelf || step.Check());
		Assert.True(shop.GetComponent<UIButtonMessage>().enabled);
		ResultTests.Ok(DialogStack.Type.MessagePopup, MenuTests.Text("TUTORIAL_MENU06"));
		Until(() => user.CompletedTutorials.Count == 2);
		// The ids are sorted so the check does not depend on the order in which the saves arrive.
		Assert.Equal(new[] { 5, 6 }, user.CompletedTutorials.OrderBy(id => id));
		Assert.False(step.gameObject.activeSelf);
	}

	[Fact]
	public void AMultiplayTutorialWhoseSaveFailsStillSavesTheNextAndFreesTheMenu()
	{
		GameServer.User user = LoginPlayer(false);
		// With id 3 removed from the server's tutorial ids, saving tutorial 3 fails.
		m_world.TutorialIds.Remove(3);
		ShowWindow(Constants.Tutorial.emId._3);
		UntilShown(1);
		foreach (string label in new[] { "TUTORIAL_MENU20", "TUTORIAL_MENU21", "TUTORIAL_MENU22" })
		{
			ResultTests.Ok(DialogStack.Type.MessagePopup, MenuTests.Text(label));
		}
		Until(() => !GuiTrigger.IsButtonBlocked);
		// Tutorial 3 is not saved, yet the next one, id 7, is.
		Assert.Equal(new[] { 7 }, user.CompletedTutorials);
	}

	/// <summary>
	/// A road chip that also opens upwards (a dead end off the road at the top of the first chip).
	/// </summary>
	[Fact]
	public void ADeadEndOffTheRoadLeavesTheMarkersWhereTheRoadAloneWouldPutThem()
	{
		DbCtrRoadPattern roads = Get<DbCtrRoadPattern>(DbManager.Instance, "m_roadPattern");
		// The extra road pattern is registered and placed on map 1's first chip before login, so
		// the map built from server data uses it.
		Get<Dictionary<int, DbRoadPatternInfo>>(roads, "mDic").Add(510006, new DbRoadPatternInfo(510006, 0, 1, 0, 1, 1, 1, 0, 0, 0));
		m_world.Maps[0].Layout[0] = 510006;
		LoginPlayer(false);
		ShowWindow();
		UntilShown(1);
		// The markers land in the same places as on the plain road in the first test.
		Assert.Equal(new[] { new Vector2(10, -10), new Vector2(40, -40), new Vector2(70, -70) }, Missions().Select(At));
	}

	[Fact]
	public void MultiplayShowsTheEndedRoomsOneByOneThenOpensTheChosenRoomWhoseRuleBecomesTheGoal()
	{
		GameServer.User user = LoginPlayer(false);
		foreach (int reward in new[] { 10, 0 })
		{
			// Two ended rooms in hiroba 2 under rule 21, one with a 10-ring ranking reward and one
			// with none; in both the player posted a score of 800.
			GameServer.Room ended = new GameServer.Room { HirobaId = 2, Name = "Ended " + reward, RuleId = 21, End = 1, RankingIncentive = new GameServer.Item(GameServer.World.RedStarRings, reward) };
			ended.Members.Add(user.UserId, new GameServer.RoomMember { Posted = true, Score = 800 });
			m_world.Rooms.Add(ended);
		}
		MultiplayManager manager = Add<MultiplayManager>();
		MissionManager mission = Add<MissionManager>();
		PopupBase.AddButton(manager.gameObject, "Multiplay", manager.gameObject, "Trigger_MultiPlay");
		Frames(1);

		MenuTests.Press("Multiplay");
		// The room with a reward gets a ranking popup with its name, rank 1, the score and the
		// reward; the room with none gets a message with the end text formatted with rank 1.
		ResultTests.Ok(DialogStack.Type.RankingPopup, "Ended 10", "1", "800", "10");
		ResultTests.Ok(DialogStack.Type.MessagePopup, "Ended 0", string.Format(MenuTests.Text("MULTIPLAY_END"), 1));
		// The 10 reward rings are added to the player's 50.
		Assert.Equal(50 + 10, user.Count(GameServer.World.RedStarRings));

		// This stands in for the platform's play callback naming room 1.
		NoahPartyHandler.Instance.OnPlay("{\"hiroba_id\":\"1\",\"noahparty_id\":\"1\"}");
		ResultTests.Ok(DialogStack.Type.Multiplay, "Room 1");
		Assert.Equal(GameState.GameMode.Multiplay, GameState.GetGameMode());
		manager.SettingRunningStart();
		// The room's rule sets the distance mission's target to 3000.
		Assert.Equal(3000, mission.Contents[(int)MissionManager.emType.Distance].Target);
		Assert.True(mission.IsBusy);
	}
}
