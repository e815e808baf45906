/*
 * Drives the client's login requests against the in-process game server and checks what the
 * replies leave in ServerInterface's shared states, PlayerPrefs and the social platform. The tests
 * cover a first login, a relogin that ends the old session, unknown ids and a server that does not
 * answer. They also cover a request watched and resent through CommunicationErrorWatcher, and two
 * host starts that must reuse one saved login id. Tests that stop the shared server restart it in
 * finally, since every later test needs it.
 */
using System.Collections.Generic;
using Belletra;
using UnityEngine;
using Xunit;

public class ServerLoginTests : ServerTests
{
	[Fact]
	public void LoginFillsTheStatesAndSavesTheAltId()
	{
		// The account already exists on the server's world before the client logs in with its id,
		// and its play time should come through to PlayerStats.
		GameServer.User user = m_world.NewUser("5");
		user.TotalPlaytime = 77;

		Succeeds("ServerLogin", user.LoginId, "7");

		ServerLoginState login = ServerInterface.LoginState;
		Assert.Equal(user.LoginId, login.m_loginId);
		Assert.Equal(user.UserId, login.m_userId);
		Assert.Equal(user.SessionId, login.sessionId);
		Assert.Equal(user.TransferCode, login.transferCode);
		Assert.True(login.IsLoggedIn && login.IsFirstPlay && login.m_agreementFlg);
		Assert.Equal(600, ServerInterface.SettingState.m_energyRefreshTime);
		Assert.Equal(5, ServerInterface.SettingState.m_invitBaseIncentive.m_num);
		Assert.Equal(1.5f, ServerInterface.CampaignState.GetCampaignInSession(Constants.Campaign.emType.BankedRingBonus).fContent);
		Assert.False(ServerInterface.CampaignState.InSession(Constants.Campaign.emType.Continue));
		// The private tutorial list is read by reflection; a new account still has nine tutorials
		// open.
		Assert.Equal(9, Get<System.Collections.Generic.List<ServerTutorialData>>(ServerInterface.TutorialState, "m_tutorials").FindAll(t => !t.isComplete).Count);
		Assert.Equal(1000, Assert.Single(ServerInterface.PresentList).m_num);
		// The login id is kept as the social platform's alt id and under a PlayerPrefs key, which
		// a later start reads back.
		Assert.Equal(user.LoginId, SocialPlatform.AltId);
		Assert.Equal(user.LoginId, PlayerPrefs.GetString("Prefs_Login_ID"));
		Assert.Equal(77, PlayerStats.TotalPlayTime);
	}

	[Fact]
	public void ReLoginOpensANewSessionAndEndsTheOldOne()
	{
		GameServer.User user = Login();
		string oldSession = ServerInterface.LoginState.sessionId;

		Succeeds("ServerReLogin", user.LoginId, "0");

		Assert.NotEqual(oldSession, ServerInterface.LoginState.sessionId);
		Assert.Equal(user.SessionId, ServerInterface.LoginState.sessionId);
		Succeeds("ServerRetrievePlayerState");
		// Restoring the session that the relogin ended makes the next request fail with
		// MultipleLogin.
		ServerInterface.LoginState.sessionId = oldSession;
		Assert.Equal(ServerInterface.StatusCode.MultipleLogin, Fails("ServerRetrievePlayerState"));
	}

	[Fact]
	public void AnIdTheServerDoesNotKnowFailsWithItsStatus()
	{
		// No account has this id; both the login and the relogin with an empty id fail with
		// OtherError, leave the client logged out and create no account.
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerLogin", "4999999999999999", "0"));
		Assert.False(ServerInterface.LoginState.IsLoggedIn);
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerReLogin", string.Empty, "0"));
		Assert.Empty(m_world.Users);
	}

	[Fact]
	public void AServerThatDoesNotAnswerFailsAsUnreachable()
	{
		// With the server stopped the request gets no answer at all, which should set the
		// unreachability flags but not the timeout flag.
		StopServer();
		try
		{
			NetServerRetrievePlayerState net = new NetServerRetrievePlayerState();
			net.Request();
			Until(() => !net.IsExecuting());

			Assert.True(net.IsFailed() && net.IsNotReachability() && net.IsUnavailableFailed());
			Assert.False(net.IsNoAccessTimeOut() || net.IsSucceeded());
			Assert.Equal(ServerInterface.StatusCode.OtherError, net.resultStCd);
		}
		finally
		{
			StartServer();
		}
	}

	[Fact]
	public void ARequestIsWatchedByTheErrorWatcherAndRetriedThroughItsEvent()
	{
		Login();
		// The watcher lists the request as soon as it is sent and drops it one frame after it
		// ends.
		CommunicationErrorWatcher watcher = Add<CommunicationErrorWatcher>();
		NetServerSetNickname net = new NetServerSetNickname("Again");
		net.Request();
		Assert.Contains(net, Get<List<object>>(watcher, "m_watchList"));
		Until(() => !net.IsExecuting());
		Frames(1);
		Assert.Empty(Get<List<object>>(watcher, "m_watchList"));

		// The replies are cleared so the wait below sees only the resent request's success, and
		// the nickname proves it reached the server.
		m_replies.Clear();
		net.GenerateRequest();
		Until(() => m_replies.Has("ServerSetNickname_Succeeded"));

		Assert.Equal("Again", ServerInterface.LoginState.m_nickName);
	}

	[Fact]
	public void AHostStartLogsInWithTheIdThatAnEarlierStartSaved()
	{
		// The shared server is stopped because each start runs its own from
		// Program.StartGameServer, disposed at the end of the using block.
		StopServer();
		try
		{
			string[] ids = new string[2];
			for (int start = 0; start < 2; start++)
			{
				// The engine is reset between starts, so the second start only knows what the
				// first saved under m_dataDir.
				EngineRuntime.Reset();
				BootScene.Configure(Root, m_dataDir);
				using (GameServer.Server server = Program.StartGameServer(m_dataDir))
				{
					BootScene.Build();
					// These clicks open the server login screen, with two frames each for the
					// menus to switch.
					foreach (string button in new[] { "Test Server", "Login", "Server Login" })
					{
						EngineRuntime.QueueClick(button);
						Frames(2);
					}
					m_replies.Clear();
					EngineRuntime.QueueClick("ServerLogin");
					Until(() => m_replies.Has("ServerLogin_Succeeded") || m_replies.Has("ServerLogin_Failed"));
					Assert.True(m_replies.Has("ServerLogin_Succeeded"));
					ids[start] = ServerInterface.LoginState.m_loginId;
				}
			}
			// Equal ids mean the second start logged in with the saved id instead of making a new
			// account.
			Assert.Equal(ids[0], ids[1]);
		}
		finally
		{
			StartServer();
		}
	}
}
