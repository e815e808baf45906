/*
 * Builds each small home widget by hand in the test scene and wires its private fields by name. It
 * then drives the widget through frames, events or messages and checks what it shows. ScrollView
 * is the shared helper for a scroll bar over a fixed viewport; each test method stands alone.
 */
using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The small home widgets: the screen-aspect adjuster, the drop-down text list, the scroll bar,
/// the text field and the sale badge.
/// </summary>
public class HomeWidgetTests : SceneTest
{
	/// <summary>
	/// A scroll bar over a 200 x 100 viewport whose draggable camera shows content.
	/// </summary>
	internal static MenuScrollBar ScrollView(Transform content, out UIDraggableCamera camera)
	{
		MenuScrollBar bar = Add<MenuScrollBar>();
		UIScrollBar scroll = AddChild<UIScrollBar>(bar);
		scroll.background = AddChild<UISprite>(scroll);
		scroll.foreground = AddChild<UISprite>(scroll);
		camera = Add<UIDraggableCamera>();
		camera.rootForBounds = content;
		// The viewport runs from the origin to (200, -100), so it is 200 wide and 100 high; the
		// scroll values below rest on that 200 width.
		UIViewport viewport = camera.gameObject.AddComponent<UIViewport>();
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.bottomRight.position = new Vector3(200f, -100f, 0f);
		// These strings must match the bar's private field names, since no public setter is used
		// for them.
		Set(bar, "m_scrollBar", scroll);
		Set(bar, "m_draggableCamera", camera);
		Set(bar, "m_viewPort", viewport);
		return bar;
	}

	[Fact]
	public void TheAdjusterScalesTheUiToTheScreenWithinItsLimits()
	{
		UIRoot root = Add<UIRoot>();
		root.manualHeight = 2000;
		MenuAdjustment adjustment = Add<MenuAdjustment>();
		Set(adjustment, "m_root", root);
		// The adjuster multiplies this starting scale of 2, so each result below is 2 times a
		// factor.
		adjustment.transform.localScale = new Vector3(2f, 2f, 1f);
		Frames(1);

		// 2000 high on 960 x 640 is 3000 wide: 3000 / 2800, within 2000 / 1600.
		Set(adjustment, "m_manualWidth", 2800);
		// The menu-mode start event triggers the first resize; the later checks call Resize
		// directly after changing the width.
		EventDispatch.GenerateEvent("StartGameState", GameState.Mode.Menu);
		Assert.Equal(2f * 3000f / 2800f, adjustment.transform.localScale.x, 4);
		// 3000 / 1280 is about 2.34, above the 1.25 ceiling, so the factor is held at 1.25 and the
		// scale is 2 × 1.25 = 2.5.
		Set(adjustment, "m_manualWidth", 1280);
		adjustment.Resize();
		Assert.Equal(2.5f, adjustment.transform.localScale.x, 4);
		// 3000 / 4000 is 0.75, below the floor of 1, so the scale stays at its starting 2.
		Set(adjustment, "m_manualWidth", 4000);
		adjustment.Resize();
		Assert.Equal(2f, adjustment.transform.localScale.x, 4);
	}

	[Fact]
	public void TheTextListStacksItsEntriesAndAPickedOneBecomesTheSelection()
	{
		MenuPopupTextList list = Add<MenuPopupTextList>();
		GameObject root = AddChild<UISprite>(list, "Root").gameObject;
		root.SetActive(false);
		UILabel header = AddChild<UILabel>(list, "Header");
		header.transform.localScale = new Vector3(100f, 30f, 1f);
		// The header's own collider is off, yet every entry the list makes has its collider on, as
		// the check after adding shows.
		header.gameObject.AddComponent<BoxCollider>().enabled = false;
		UIButtonMessage pick = header.gameObject.AddComponent<UIButtonMessage>();
		pick.target = list.gameObject;
		// A click on an entry reaches the list through this message, which is how the pick on
		// items[1] sets the selection.
		pick.functionName = "OnSelectChange";
		AddChild<UIDragCamera>(header);
		Set(list, "m_rootObject", root);
		list.textLabel = header;

		foreach (string text in new[] { "Easy", "Normal", "Hard" })
		{
			list.Add(text);
		}
		// Entries stack downward 38 apart, starting at 0, in the order they were added.
		Assert.Equal(new[] { 0f, -38f, -76f }, list.items.Select(item => item.transform.localPosition.y));
		Assert.All(list.items, item => Assert.True(item.GetComponent<BoxCollider>().enabled));
		Assert.False(root.activeSelf);

		list.Toggle();
		Assert.True(root.activeSelf);
		list.items[1].SendMessage("OnClick");
		Assert.Equal("Normal", list.selection);
		Assert.Equal("Normal", header.text);
		Assert.False(root.activeSelf);
		// A value that is not among the entries is ignored, and the last pick stays.
		list.selection = "Unknown";
		Assert.Equal("Normal", list.selection);
	}

	[Fact]
	public void TheScrollBarFollowsTheCameraAndKeepsItOnTheContent()
	{
		UIGrid content = Add<UIGrid>();
		// Each page is 200 wide, and after Reposition the grid lays them side by side, which gives
		// the span given below.
		UISprite[] pages = Enumerable.Range(0, 4).Select(i => AddChild<UISprite>(content)).ToArray();
		foreach (UISprite page in pages)
		{
			page.transform.localScale = new Vector3(200f, 50f, 1f);
		}
		content.Reposition();
		UIDraggableCamera camera;
		MenuScrollBar bar = ScrollView(content.transform, out camera);
		UIScrollBar scroll = Get<UIScrollBar>(bar, "m_scrollBar");

		// The content spans -100 to 700: the camera goes from 0 to 600, seeing a quarter.
		camera.transform.position = new Vector3(300f, 0f, 0f);
		Frames(1);
		// The value is the camera's place in its 0 to 600 range (300 / 600 = 0.5); the size is
		// view over content (200 / 800 = 0.25).
		Assert.Equal(0.5f, scroll.scrollValue, 4);
		Assert.Equal(0.25f, scroll.barSize, 4);
		// 900 is past the end, so after one frame the bar has pulled the camera back to 600 and
		// the value reads 1.
		camera.transform.position = new Vector3(900f, 0f, 0f);
		Frames(1);
		Assert.Equal(600f, camera.transform.position.x);
		Assert.Equal(1f, scroll.scrollValue);
		// LookAtObject moves the camera to the second page at x 200 at once, with no frame in
		// between.
		bar.LookAtObject(pages[1].gameObject);
		Assert.Equal(200f, camera.transform.position.x);

		// Content no wider than the view: the bar hides and the camera stays at the start.
		for (int i = 1; i < 4; i++)
		{
			// With only page 0 left, the content is 200 wide, the same as the viewport.
			pages[i].gameObject.SetActive(false);
		}
		Frames(1);
		Assert.False(scroll.foreground.enabled);
		Assert.Equal(0f, camera.transform.position.x);
	}

	[Fact]
	public void TheTextFieldTakesTheKeyboardTextWithoutEmojiWithinItsLength()
	{
		MenuTextField field = Add<MenuTextField>();
		UILabel label = AddChild<UILabel>(field);
		Set(field, "m_textField", label);
		field.Init();

		field.SendMessage("OnClick");
		// The emoji pair and the two single symbols are dropped, which leaves 12 letters, and the
		// field keeps the first 10.
		EngineRuntime.QueueKeyboardText("ab\U0001F600c\u2705\uE001defghijkl");
		Frames(2);
		Assert.Equal("abcdefghij", field.text);
		Assert.Equal("abcdefghij", label.text);

		// With the mask on, the dash and underscore are dropped, leaving 5 characters, and the
		// label shows one asterisk for each.
		Set(field, "m_isMask", true);
		field.SendMessage("OnClick");
		EngineRuntime.QueueKeyboardText("pa-ss_1");
		Frames(2);
		Assert.Equal("pass1", field.text);
		Assert.Equal("*****", label.text);

		// A pair outside the emoji range stays whole.
		Set(field, "m_isMask", false);
		field.SendMessage("OnClick");
		EngineRuntime.QueueKeyboardText("a\U00020000b");
		Frames(2);
		Assert.Equal("a\U00020000b", label.text);
	}

	[Fact]
	public void TheSaleBadgeShowsWhileItsCampaignRuns()
	{
		Add<ServerInterface>();
		long now = Utility.GetCurrentUnixTime();
		// This campaign began 60 seconds ago and ends in 60, so it is the only one running.
		ServerInterface.CampaignState.RegistCampaign(new ServerCampaignData { m_type = Constants.Campaign.emType.CharacterUpgradeCost, m_id = 300001, m_beginDate = now - 60, m_endDate = now + 60 });
		// This campaign ended 60 seconds ago, so no badge shows for it.
		ServerInterface.CampaignState.RegistCampaign(new ServerCampaignData { m_type = Constants.Campaign.emType.GameItemCost, m_beginDate = now - 120, m_endDate = now - 60 });
		MenuSaleBadge[] badges = new MenuSaleBadge[3];
		// Each pair is a campaign type and a character id; the second badge matches the running
		// type but not its id, and the third matches only the ended campaign.
		object[][] kinds = { new object[] { Constants.Campaign.emType.CharacterUpgradeCost, 300001 }, new object[] { Constants.Campaign.emType.CharacterUpgradeCost, 300002 }, new object[] { Constants.Campaign.emType.GameItemCost, 0 } };
		for (int i = 0; i < badges.Length; i++)
		{
			badges[i] = Add<MenuSaleBadge>();
			AddChild<UISprite>(badges[i]);
			Set(badges[i], "m_campaignId", kinds[i][0]);
			Set(badges[i], "m_charaId", kinds[i][1]);
		}
		Frames(1);
		Assert.Equal(new[] { true, false, false }, badges.Select(b => b.GetComponentInChildren<UISprite>().enabled));
	}
}
