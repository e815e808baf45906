using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The event ranking page: its board pages fetched from the game-server stand-in, shown as rows
/// with "more" rows, and its buttons.
/// </summary>
public class HomeRankingTests : ServerTests
{
	/// <summary>
	/// Counts the leaderboard requests sent and records whether one failed.
	/// </summary>
	class Requests
	{
		public int m_count;
		public bool m_failed;

		void Event_ServerGetLeaderboardEntries(bool isAllBoard, bool isUpper, string listUserId)
		{
			m_count++;
		}

		void Event_ServerGetLeaderboardEntries_Failed(ServerInterface.StatusCode statusCode)
		{
			m_failed = true;
		}
	}

	GameServer.User m_user;
	GameObject m_page;
	UIGrid m_grid;
	UIDraggableCamera m_camera;

	/// <summary>
	/// A logged-in player ranked 26th of 31 in the running event, and the ranking page with its
	/// list, its row template and its buttons, opened.
	/// </summary>
	public HomeRankingTests()
	{
		MenuTests.ResetStatics();
		MenuTests.BootMenus();
		m_user = Login();
		for (int i = 1; i <= 30; i++)
		{
			// User i scores 1000 − 10i, so u01 to u30 score 990 down to 700.
			m_world.Events[0].Points.Add("u" + i.ToString("d2"), 1000 - i * 10);
		}
		// Only u01 to u25 score more than 745, so the player ranks 26th of 31.
		m_world.Events[0].Points.Add(m_user.UserId, 745);

		// The page, and the row template below it, are built inactive so their fields are set
		// before they start up.
		m_page = new GameObject("Ranking");
		m_page.SetActive(false);
		MenuLeaderboard board = m_page.AddComponent<MenuLeaderboard>();
		Set(board, "m_titleLabel", AddChild<UILabel>(board));
		MenuEventEntryList list = AddChild<MenuEventEntryList>(board);
		Set(board, "m_entryList", list);
		m_grid = AddChild<UIGrid>(list);
		Set(list, "m_grid", m_grid);
		Set(list, "m_scrollBar", HomeWidgetTests.ScrollView(m_grid.transform, out m_camera));

		MenuEntryInfo row = Add<MenuEntryInfo>("Row");
		row.gameObject.SetActive(false);
		AddChild<UISprite>(row).transform.localScale = new Vector3(200f, 40f, 1f);
		GameObject entry = new GameObject("Entry");
		entry.transform.parent = row.transform;
		foreach (string field in new[] { "m_rankLabel", "m_nameLabel" })
		{
			Set(row, field, AddChild<UILabel>(entry.transform));
		}
		Set(row, "m_myselfImage", AddChild<UISprite>(entry.transform));
		Set(row, "m_entryObj", entry);
		LeaderboardListItemProperties more = AddChild<LeaderboardListItemProperties>(row, "More");
		Set(more, "m_moreLabel", AddChild<UILabel>(more));
		Set(more, "m_throbberObj", AddChild<GuiThrobber>(more).gameObject);
		Set(more, "m_target", m_page);
		Set(row, "m_more", more);
		Set(list, "m_template", row);
		PopupBase.AddButton(m_page, "Top", m_page, "Trigger_TopRankingButton");
		PopupBase.AddButton(m_page, "Own", m_page, "Trigger_MyselfRankingButton");
		PopupBase.AddButton(m_page, "Play", m_page, "Trigger_PlayButton");
		m_page.SetActive(true);
		Page();
	}

	/// <summary>
	/// Waits for the page asked for, and returns the rows shown.
	/// </summary>
	MenuEntryInfo[] Page()
	{
		// The reply is cleared so the next call waits for a new one. One more frame lets the list
		// build its rows.
		Until(() => m_replies.Has("ServerGetLeaderboardEntries_Succeeded"));
		m_replies.Clear();
		Frames(1);
		return m_grid.GetComponentsInChildren<MenuEntryInfo>();
	}

	static string Rank(MenuEntryInfo row)
	{
		// A row with its entry shown gives its rank label. A "more" row gives its direction, taken
		// from UpperAndLower.
		return Get<GameObject>(row, "m_entryObj").activeSelf ? Get<UILabel>(row, "m_rankLabel").text : (Get<LeaderboardListItemProperties>(row, "m_more").UpperAndLower ? "more above" : "more below");
	}

	[Fact]
	public void TheFriendsBoardOpensOnThePlayerAndPagesThroughItsButtons()
	{
		MenuEntryInfo[] rows = m_grid.GetComponentsInChildren<MenuEntryInfo>();
		// The friends' board shows ranks 24 to 31 under a "more above" row, with the player in
		// rows[3].
		Assert.Equal(new[] { "more above", "24", "25", "26", "27", "28", "29", "30", "31" }, rows.Select(Rank));
		Assert.Equal(m_user.UserId, Get<UILabel>(rows[3], "m_nameLabel").text);
		Assert.Equal(new[] { 3 }, Enumerable.Range(1, 8).Where(i => Get<UISprite>(rows[i], "m_myselfImage").enabled));
		Assert.Equal(MenuTests.Text("RANKING_TITLE"), Get<UILabel>(m_page.GetComponent<MenuLeaderboard>(), "m_titleLabel").text);
		// The view goes to the player's row, below the more row.
		Assert.Equal(rows[3].transform.position.x, m_camera.transform.position.x);

		// Pressing "more above" shows the throbber while waiting. The next page holds ranks 4 to
		// 23 between two "more" rows.
		Get<LeaderboardListItemProperties>(rows[0], "m_more").SendMessage("OnClick");
		Assert.True(Get<GameObject>(Get<LeaderboardListItemProperties>(rows[0], "m_more"), "m_throbberObj").activeSelf);
		rows = Page();
		Assert.Equal(new[] { "more above", "4", "23", "more below" }, new[] { rows[0], rows[1], rows[20], rows[21] }.Select(Rank));

		MenuTests.Press("Top");
		rows = Page();
		// The top board shows ranks 1 to 20 and a "more below" row, 21 rows in all.
		Assert.Equal(21, rows.Length);
		Assert.Equal(new[] { "1", "20", "more below" }, new[] { rows[0], rows[19], rows[20] }.Select(Rank));
		MenuTests.Press("Own");
		Assert.Equal(9, Page().Length);

		// Play opens a popup with OK and no Back.
		MenuTests.Press("Play");
		Assert.NotNull(MenuTests.Button("OK"));
		Assert.Null(MenuTests.Button("Back"));
	}

	[Fact]
	public void ReopeningThePageShowsEachRowOnce()
	{
		MenuTests.Press("Top");
		Assert.Equal(21, Page().Length);
		for (int i = 26; i <= 30; i++)
		{
			// With u26 to u30 removed, the player is last, so the friends' board ends at rank 26.
			m_world.Events[0].Points.Remove("u" + i);
		}
		m_page.SetActive(false);
		m_page.SetActive(true);
		MenuEntryInfo[] rows = Page();
		Assert.Equal(new[] { "more above", "24", "25", "26" }, rows.Select(Rank));
		// Back on the friends' board, the view goes to the player's row.
		Assert.Equal(rows[3].transform.position.x, m_camera.transform.position.x);
	}

	[Fact]
	public void AnEmptyRankingShowsNoMoreRowToPageFrom()
	{
		m_world.Events[0].Points.Clear();
		MenuTests.Press("Own");
		// An empty ranking gives no rows at all, not even a "more" row.
		Assert.Empty(Page());
	}

	[Fact]
	public void APressWhileLoadingIsIgnoredAndARefusedPageLeavesTheListEmpty()
	{
		Requests requests = new Requests();
		EventDispatch.RegisterInterest(new[] { "ServerGetLeaderboardEntries", "ServerGetLeaderboardEntries_Failed" }, requests);
		MenuEntryInfo[] rows = m_grid.GetComponentsInChildren<MenuEntryInfo>();
		m_world.Events[0].Points.Remove(Get<UILabel>(rows[1], "m_nameLabel").text);
		LeaderboardListItemProperties more = Get<LeaderboardListItemProperties>(rows[0], "m_more");
		more.SendMessage("OnClick");
		// The second press comes while the first request is still loading, so only one request is
		// sent.
		more.SendMessage("OnClick");
		Assert.Equal(1, requests.m_count);

		Until(() => requests.m_failed);
		Frames(1);
		Assert.Empty(m_grid.GetComponentsInChildren<MenuEntryInfo>());
		MenuTests.Press("Own");
		// After the refused page, Own still loads the friends' board.
		Assert.Equal(9, Page().Length);
	}
}
