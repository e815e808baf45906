/*
 * Checks the error dialogs of failing requests. Boot wires an error dialog into
 * CommunicationErrorWatcher, logs a user in and waits for Home. Each test then changes the server
 * world (a refused request, maintenance, an ended session, a reset status, a lowest accepted
 * version, or a listener that never answers) and raises a request. ShowsError waits for the dialog
 * and compares its message and its OK, Home and Reload buttons. Resets counts ResetGameState and
 * RequestGameReset events, so a test can tell which reset a button press caused.
 */
using System.Net;
using Xunit;

/// <summary>
/// Requests to the game-server stand-in that fail, watched by CommunicationErrorWatcher: each
/// error's dialog with its message and buttons, and what pressing them does.
/// </summary>
public class MenuRequestErrorTests : ServerTests
{
	class Resets
	{
		public int m_states;
		public int m_games;

		void Event_ResetGameState(GameState.Mode mode)
		{
			m_states++;
		}

		void Event_RequestGameReset()
		{
			m_games++;
		}
	}

	ErrorDialogProperties m_dialog;
	Resets m_resets = new Resets();

	/// <summary>
	/// A logged-in player on Home, with the error dialog and the watcher.
	/// </summary>
	GameServer.User Boot()
	{
		// This class derives from ServerTests, not MenuTests, so the menu statics are cleared here
		// and not by the MenuTests constructor.
		MenuTests.ResetStatics();
		MenuTests.BootMenus();
		m_dialog = Add<ErrorDialogProperties>();
		Set(Add<CommunicationErrorWatcher>(), "m_dialogProperties", m_dialog);
		EventDispatch.RegisterInterest(new[] { "ResetGameState", "RequestGameReset" }, m_resets);
		m_world.Notices.Clear();
		GameServer.User user = Login();
		SocialPlatform.Login();
		MenuStack.MoveToLandingPage();
		// Waits until Home is visible, so the tests raise their requests from a settled menu.
		Until(() => MenuStack.Instance.GetPage(MenuStack.Type.Home).Visible);
		return user;
	}

	/// <summary>
	/// Raises the request, waits for the dialog and checks its message and buttons.
	/// </summary>
	void ShowsError(string message, bool ok, bool home, bool reload, string request = "ServerRetrievePlayerState", params object[] args)
	{
		// Replies are cleared before and after, so a later Has check sees only replies that came
		// after the dialog.
		m_replies.Clear();
		EventDispatch.GenerateEvent(request, args);
		Until(() => m_dialog.guiTrigger.Visible);
		Frames(MenuTests.SETTLE);
		Assert.Equal(message, m_dialog.messageLabel.text);
		// Compares the three buttons as one ordered array: OK, Home, Reload.
		Assert.Equal(new[] { ok, home, reload }, new[] { m_dialog.okButton.activeSelf, m_dialog.homeButton.activeSelf, m_dialog.reloadButton.activeSelf });
		m_replies.Clear();
	}

	[Fact]
	public void ARefusedRequestShowsHomeWhichResetsTheGameOnceTheNoticesAreRead()
	{
		Boot();
		// The server refuses ServerSetTitle with this argument, and only Home is offered.
		ShowsError(MenuTests.Text("ERROR_RESET"), false, true, false, "ServerSetTitle", 2);

		MenuTests.Press("Home");
		Frames(MenuTests.SETTLE);
		Assert.Equal(1, m_resets.m_states);
		// One Home press gives exactly one game-state reset, and the dialog goes back to idle.
		Assert.True(m_dialog.guiTrigger.Idling);
	}

	[Fact]
	public void MaintenanceOrASecondLoginElsewhereShowsOkWhichResetsTheGame()
	{
		GameServer.User user = Boot();
		m_world.MaintenanceMessage = "Back at noon.";
		ShowsError("Back at noon.", true, false, false);
		MenuTests.Press("OK");
		Assert.Equal(1, m_resets.m_games);
		Assert.True(m_dialog.guiTrigger.Idling);

		m_world.MaintenanceMessage = null;
		// The old session id is kept and put back after ReLogin starts a new session, so the next
		// request uses the ended session and gets the account error.
		string ended = ServerInterface.LoginState.sessionId;
		Succeeds("ServerReLogin", user.LoginId, "0");
		ServerInterface.LoginState.sessionId = ended;
		ShowsError(MenuTests.Text("ERROR_ACCOUNT"), true, false, false);
		MenuTests.Press("OK");
		Assert.Equal(2, m_resets.m_games);
	}

	[Fact]
	public void TheServiceEndOrAResetTheServerAsksForShowsOkWhichResetsTheGameAndAWaitingResetIsKept()
	{
		Boot();
		m_world.ResetStatus = GameServer.Status.ServiceStop;
		ShowsError(MenuTests.Text("GAME_SERVICE_END_ERROR"), true, false, false);
		MenuTests.Press("OK");
		m_world.ResetStatus = GameServer.Status.RequestReset;
		ShowsError(MenuTests.Text("ERROR_TIMEOVER"), true, false, false);
		MenuTests.Press("OK");
		Assert.Equal(2, m_resets.m_games);

		m_world.ResetStatus = GameServer.Status.WaitingReset;
		// A waiting reset fails the request but shows no dialog; the watcher only remembers it
		// through IsWaitReset.
		Assert.Equal(ServerInterface.StatusCode.WaitingReset, Fails("ServerRetrievePlayerState"));
		Frames(MenuTests.SETTLE);
		Assert.True(CommunicationErrorWatcher.Instance.IsWaitReset && m_dialog.guiTrigger.Idling);
	}

	[Fact]
	public void ATimeoutShowsOkWhichSendsTheRequestAgain()
	{
		Boot();
		// The real server is stopped and a listener that never answers takes its prefix, so the
		// request times out; the finally block restores the real server before OK resends the
		// request.
		StopServer();
		HttpListener silent = new HttpListener();
		try
		{
			silent.Prefixes.Add(GameServer.Server.DefaultPrefix);
			silent.Start();
			ShowsError(MenuTests.Text("ERROR_TIMEOVER"), true, false, false);
		}
		finally
		{
			silent.Close();
			StartServer();
		}

		MenuTests.Press("OK");
		// After OK the same request is sent again and succeeds against the restarted server.
		Until(() => m_replies.Has("ServerRetrievePlayerState_Succeeded") && m_dialog.guiTrigger.Idling);
	}

	[Fact]
	public void AVersionTheServerNoLongerAcceptsShowsReloadWhichLogsInAgainAndSendsTheRequestAgain()
	{
		Boot();
		m_world.LowestVersion = "1.1.0";
		ShowsError(MenuTests.Text("ERROR_VERSION_UPDATE"), false, false, true);

		// The login window restarts in TIMEOUT mode and stops at the service-end check.
		MenuTests.Press("Reload");
		// After Reload the request fails again because the lowest version is still raised; the
		// player ends logged out, on the NoticeClose page.
		Until(() => m_replies.Has("ServerRetrievePlayerState_Failed"));
		Assert.Equal(ServerInterface.StatusCode.NeededVersionUpdate, m_replies.Args("ServerRetrievePlayerState_Failed")[0]);
		Assert.False(SocialPlatform.IsLoggedIn);
		Assert.True(MenuStack.Instance.GetPage(MenuStack.Type.NoticeClose).Visible);
	}
}
