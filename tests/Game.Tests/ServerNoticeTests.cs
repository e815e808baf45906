/*
 * Checks how the client takes in the server's notices and remembers which ones the player has
 * seen. The constructor fills the server world with notices of several priorities, display types
 * and periods, and removes NoticeInfo's own listener first. One test checks the order, the
 * filtering and the separate campaign message. The other checks the checked state by display type,
 * the saved PlayerPrefs key and a failed fetch.
 */
using Belletra;
using UnityEngine;
using Xunit;

public class ServerNoticeTests : ServerTests
{
	public ServerNoticeTests()
	{
		// Moving on to the landing page after the notices is the menus' part, not in this scene.
		EventDispatch.UnregisterInterest("ServerGetNoticeInfo_Succeeded", ServerInterface.NoticeInfo);
		// Five notices: three in their period with priorities 5, 1 and 3 and display types 1, 2
		// and 0, one that ended 30 s ago, and one under the campaign message id.
		long now = GameServer.World.Now();
		m_world.Notices.Clear();
		m_world.Notices.Add(new GameServer.Notice { Id = 10, Priority = 5, Message = "daily", Start = now - 60, End = now + 60, DispType = 1 });
		m_world.Notices.Add(new GameServer.Notice { Id = 11, Priority = 1, Message = "once", Start = now - 60, End = now + 60, DispType = 2 });
		m_world.Notices.Add(new GameServer.Notice { Id = 12, Priority = 3, Message = "always", Start = now - 60, End = now + 60, DispType = 0 });
		m_world.Notices.Add(new GameServer.Notice { Id = 13, Priority = 0, Message = "over", Start = now - 60, End = now - 30, DispType = 0 });
		m_world.Notices.Add(new GameServer.Notice { Id = ServerNoticeMessage.CAMPAIGN_MESSAGE_ID, Priority = 0, Message = "Sale", Start = now - 60, End = now + 60, DispType = 0 });
	}

	[Fact]
	public void NoticesInTheirPeriodAreSortedAndSpecialIdsKeptApart()
	{
		Login();

		Succeeds("ServerGetNoticeInfo");

		ServerNoticeInfo info = ServerInterface.NoticeInfo;
		// The notices are sorted by ascending priority, 11 (1), 12 (3), 10 (5); the ended one and
		// the campaign id stay out, so the count is 3.
		Assert.Equal(new[] { 11, 12, 10 }, new[] { info.GetInfo(0).Id, info.GetInfo(1).Id, info.GetInfo(2).Id });
		Assert.Equal(3, info.GetInfoCount());
		Assert.Equal("Sale", ServerInterface.NoticeMessage.GetMessage(ServerNoticeMessage.CAMPAIGN_MESSAGE_ID));
		Assert.False(info.IsAllChecked());
	}

	[Fact]
	public void SeenNoticesAreRememberedByHowOftenTheyShow()
	{
		Login();
		Succeeds("ServerGetNoticeInfo");
		ServerNoticeInfo info = ServerInterface.NoticeInfo;
		// Index 0 is "once" (type 2), 1 is "always" (type 0) and 2 is "daily" (type 1), in the
		// order shown in the test above.
		NetNoticeItem once = info.GetInfo(0);
		NetNoticeItem always = info.GetInfo(1);
		NetNoticeItem daily = info.GetInfo(2);

		info.SaveChecked(once, false);
		info.SaveChecked(daily, false);
		info.SaveChecked(always, false);
		// Once and daily count as checked after a save with false, while always counts only once
		// it is saved with true.
		Assert.True(info.IsChecked(once) && info.IsChecked(daily));
		Assert.False(info.IsChecked(always));
		info.SaveChecked(always, true);

		Assert.True(info.IsAllChecked());
		// The key carries the id padded to eight digits, 12 becoming "00000012".
		Assert.Equal("1", PlayerPrefs.GetString("Notice_Show_00000012"));
		ServerInterface.LoginState.sessionId = null;
		// Without a session the fetch fails with NeededLogin, and the list is emptied, so
		// IsAllChecked turns false.
		Assert.Equal(ServerInterface.StatusCode.NeededLogin, Fails("ServerGetNoticeInfo"));
		Assert.Equal(0, info.GetInfoCount());
		Assert.False(info.IsAllChecked());
	}
}
