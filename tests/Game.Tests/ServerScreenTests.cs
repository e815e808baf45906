/*
 * Drives the game's test screens, GameServerTest and the TestBoot_TestServer menu, through queued
 * clicks. It checks that each button's request reaches the server and that its reply event arrives
 * with the expected arguments or is shown on screen. Click waits for the reply event named after
 * the request, and Shows matches the start of a control's text in the last frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ServerScreenTests : ServerTests
{
	/// <summary>
	/// Clicks a button that raises a request and waits for the reply.
	/// </summary>
	private void Click(string button, string request)
	{
		// Clearing first keeps an earlier reply from ending the wait; the frame after it lets the
		// screen draw the reply.
		m_replies.Clear();
		EngineRuntime.QueueClick(button);
		Until(() => m_replies.Has(request + "_Succeeded") || m_replies.Has(request + "_Failed"));
		Frames(1);
	}

	private static bool Shows(string text)
	{
		// Controls with null text are skipped, and a match needs only the start of the text.
		return EngineRuntime.LastFrameControls.Any(c => c.Text != null && c.Text.StartsWith(text));
	}

	[Fact]
	public void GameServerTestSendsItsRequestsInTheFormsTheirListenersTake()
	{
		Add<GameServerTest>();
		Frames(1);
		// While the login runs time is paused, and it goes back to 1 once the login fails; the
		// test then logs in through the base class.
		EngineRuntime.QueueClick("Login");
		Frames(1);
		Assert.Equal(0f, Time.timeScale);
		Until(() => m_replies.Has("ServerLogin_Failed"));
		Assert.Equal(1f, Time.timeScale);
		Login();

		Click("Get Leaderboard Entries", "ServerGetLeaderboardEntries");
		// The leaderboard reply's first argument is the player's user id.
		Assert.Equal(ServerInterface.LoginState.m_userId, m_replies.Args("ServerGetLeaderboardEntries_Succeeded")[0]);
		Click("Get Message List", "ServerGetMessageList");
		Assert.True(m_replies.Has("ServerGetMessageList_Succeeded"));
		Click("Unlock Character", "ServerUnlockCharacter");
		Click("Retrieve Player State", "ServerRetrievePlayerState");
		Assert.True(m_replies.Has("ServerRetrievePlayerState_Succeeded"));
	}

	[Fact]
	public void TestServerLeavesSendTheirRequestsShowTheRepliesAndGoBack()
	{
		EventDispatch.UnregisterInterest("ServerGetNoticeInfo_Succeeded", ServerInterface.NoticeInfo);
		Add<TestBoot_TestServer>();
		// Each row lists the menu, the submenu, the request button (named as its event) and the
		// start of the text the reply must show.
		string[][] leaves =
		{
			new[] { "Login", "Server Login", "ServerLogin", "Logged in: login id 4" },
			new[] { "Login", "Get Notice", "ServerGetNoticeInfo", "Notices in their period: 2" },
			new[] { "Player", "Get PlayerState", "ServerRetrievePlayerState", "Map 1, character 300000" },
			new[] { "Game", "Act Start", "ServerEventStart", "Event run started, points 0" },
			new[] { "Game", "Post Results", "ServerEventPostResult", "Event points 1000, titles earned 1" },
			new[] { "Leaderboard", "Get Daily", "ServerGetLeaderboardEntries", "1 entries, my rank 1" },
			new[] { "Message", "Get Message List", "ServerGetMessageList", "0 messages, 1 from the operator" },
		};
		foreach (string[] leaf in leaves)
		{
			EngineRuntime.QueueClick(leaf[0]);
			Frames(1);
			EngineRuntime.QueueClick(leaf[1]);
			Frames(1);
			Click(leaf[2], leaf[2]);
			Assert.True(Shows(leaf[3]), leaf[3]);
			// The first Back returns to the submenu, which shows its button again, and the second
			// returns to the top menu.
			EngineRuntime.QueueClick("Back");
			Frames(2);
			Assert.True(Shows(leaf[1]));
			EngineRuntime.QueueClick("Back");
			Frames(1);
		}

		EngineRuntime.QueueClick("Spin");
		Frames(1);
		EngineRuntime.QueueClick("Commit WoF");
		Frames(2);
		// After the commit only a Back button is left, and Back returns to the options screen.
		Assert.Equal(new[] { "Back" }, EngineRuntime.LastFrameControls.Select(c => c.Text).ToArray());
		EngineRuntime.QueueClick("Back");
		Frames(2);
		Assert.True(Shows("Get WoF Options"));
	}
}
