/*
 * Checks the home item list and the invite reward tile. The list builds its rows from a hand-made
 * template, showing each row's price or count, and a press selects a row and calls back. The tile
 * picks the digit group that fits its reward, shows its picture, opens its reward popup, and
 * releases its picture when cleared. The constructor loads the database and messages through
 * HomeCharacterTests, and the item names come from them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The home item list with its rows, and the invite reward tiles.
/// </summary>
public class HomeItemTests : SceneTest
{
	public HomeItemTests()
	{
		HomeCharacterTests.LoadData();
	}

	/// <summary>
	/// A row as the item list's template holds it: its labels, price group, picture, frame,
	/// count digits and the button that selects it.
	/// </summary>
	static MenuItemInfo Template()
	{
		// Builds a row whose private fields are set by reflection. The button sends
		// Trigger_SelectButton to the row and also carries a UIDragCamera.
		MenuItemInfo info = Add<MenuItemInfo>("Template");
		Set(info, "m_nameLabel", AddChild<UILabel>(info));
		// The price label sits under the "Cost" sprite, and the sprite's object is the m_costObj
		// that a row shows or hides.
		UILabel cost = AddChild<UILabel>(AddChild<UISprite>(info, "Cost"));
		Set(info, "m_costObj", cost.transform.parent.gameObject);
		Set(info, "m_costLabel", cost);
		Set(info, "m_itemImage", AddChild<UITexture>(info));
		Set(info, "m_selectImage", AddChild<UISprite>(info));
		NumImage num = AddChild<NumImage>(info);
		// The count display gets a single digit sprite.
		Set(num, "m_spriteImage", new[] { AddChild<UISprite>(num) });
		Set(info, "m_itemNum", num);
		UIButtonMessage button = AddChild<UIButtonMessage>(info, "Button");
		button.target = info.gameObject;
		button.functionName = "Trigger_SelectButton";
		button.gameObject.AddComponent<UIDragCamera>();
		Set(info, "m_buttonObject", button.gameObject);
		return info;
	}

	[Fact]
	public void RowsComeFromTheTemplateOnceAnIdAndAPressSelectsOneAndCallsBack()
	{
		MenuHomeItemList list = Add<MenuHomeItemList>();
		UIGrid grid = AddChild<UIGrid>(list);
		Set(list, "m_displayGrid", grid);
		Set(list, "m_parentObject", grid.gameObject);
		Set(list, "m_infoTemplate", Template());
		MenuItemInfo selected = null;
		// Four adds give three rows. The second add of 110002 raises the first row's count from 3
		// to 5 instead of adding a new row.
		list.AddItem(info => selected = info, 110002, 3, 0);
		list.AddItem(null, 110003, 0, 500);
		list.AddItem(info => selected = info, 110002, 5, 0);
		list.AddItem(info => selected = info, 110000, 0, 0);
		Frames(1);

		MenuItemInfo[] rows = list.itemList.ToArray();
		Assert.Equal(new[] { "Item0", "Item1", "Item2" }, rows.Select(row => row.name));
		// The grid lays out the rows 200 apart on x.
		Assert.Equal(new[] { 0f, 200f, 400f }, rows.Select(row => row.transform.localPosition.x));
		Assert.Equal("Rings +20%", Get<UILabel>(rows[0], "m_nameLabel").text);
		Assert.Equal(5, Get<NumImage>(rows[0], "m_itemNum").Num);
		// A priced item not owned shows its price and no count; an owned one no price.
		Assert.Equal("500", Get<UILabel>(rows[1], "m_costLabel").text);
		Assert.Equal(new[] { false, true, false }, rows.Select(row => Get<GameObject>(row, "m_costObj").activeSelf));
		Assert.False(Get<NumImage>(rows[1], "m_itemNum").gameObject.activeSelf);

		// A press selects the row, passes it to its callback, lowers the shown count from 5 to 4
		// and sets the frame sprite. A second press deselects the row and brings the count back to
		// 5.
		Get<GameObject>(rows[0], "m_buttonObject").SendMessage("OnClick");
		Assert.Same(rows[0], selected);
		Assert.True(rows[0].IsSelected);
		Assert.Equal(4, Get<NumImage>(rows[0], "m_itemNum").Num);
		Assert.Equal("frame_item_01", Get<UISprite>(rows[0], "m_selectImage").spriteName);
		Get<GameObject>(rows[0], "m_buttonObject").SendMessage("OnClick");
		Assert.Equal(5, Get<NumImage>(rows[0], "m_itemNum").Num);

		// Neither owned nor priced: the row's button is off and greyed.
		selected = null;
		// Row 2 is neither owned nor priced, so its button does nothing and its frame is grey,
		// with red at 63/255.
		Get<GameObject>(rows[2], "m_buttonObject").SendMessage("OnClick");
		Assert.Null(selected);
		Assert.Equal(63 / 255f, Get<UISprite>(rows[2], "m_selectImage").color.r, 3);
		// Turning the buttons off and on again leaves row 2's button off. Row 1 stays enabled even
		// though it has no callback.
		list.SetButtonEnable(false);
		list.SetButtonEnable(true);
		Get<GameObject>(rows[0], "m_buttonObject").SendMessage("OnClick");
		Assert.Same(rows[0], selected);
		Assert.Equal(new[] { true, true, false }, rows.Select(row => row.IsEnableButton));
		list.ClearItem();
		// One frame is needed before the cleared rows are gone from the grid.
		Frames(1);
		Assert.Empty(grid.GetComponentsInChildren<MenuItemInfo>(true));
	}

	[Fact]
	public void AnInviteTileShowsItsRewardInTheDigitsThatFitAndOpensTheRewardPopup()
	{
		Add<DialogStack>();
		InviteIncentiveItem tile = Add<InviteIncentiveItem>();
		GameObject[] digits = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			DigitProperties digit = AddChild<DigitProperties>(tile);
			// The digit group for n digits gets n sprites and is stored in mDigit_n.
			Set(digit, "mDigits", Enumerable.Range(0, i + 1).Select(n => AddChild<UISprite>(digit)).ToArray());
			digits[i] = digit.gameObject;
			digits[i].SetActive(false);
			Set(tile, "mDigit_" + (i + 1), digits[i]);
		}
		Set(tile, "mUiComplete", AddChild<UISprite>(tile));
		Set(tile, "mUiChao", AddChild<UITexture>(tile));
		Set(tile, "mUiItem", AddChild<UITexture>(tile));
		Set(tile, "mUiNumber", AddChild<UILabel>(tile));

		// A reward of 250 has three digits, so only mDigit_3 is shown. Its sprites read 0, 5, 2,
		// so the first child holds the ones digit.
		tile.Setup(3, 330001, 250, 0, 0, true);
		Frames(1);
		Assert.Equal(new[] { false, false, true, false, false }, digits.Select(d => d.activeSelf));
		Assert.Equal(new[] { "fig_item_0", "fig_item_5", "fig_item_2" }, digits[2].GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
		Assert.Equal("3", Get<UILabel>(tile, "mUiNumber").text);
		Assert.True(Get<UISprite>(tile, "mUiComplete").gameObject.activeSelf);
		Assert.Equal("330001", Get<UITexture>(tile, "mUiItem").mainTexture.name);
		// The tile was set up with picture 330001, so the item texture shows it and the chao
		// texture stays off.
		Assert.False(Get<UITexture>(tile, "mUiChao").enabled);

		UIButtonMessage details = Add<UILabel>("Details").gameObject.AddComponent<UIButtonMessage>();
		details.target = tile.gameObject;
		details.functionName = "SetupIncentiveDialog";
		// The details button opens a popup that shows the reward of 250 and offers only OK.
		details.SendMessage("OnClick");
		Frames(MenuTests.SETTLE);
		Assert.True(MenuTests.Shows("You got  x250."));
		Assert.NotNull(MenuTests.Button("OK"));
		Assert.Null(MenuTests.Button("Back"));

		// Clear hides every digit group, resets the id to 0 and releases the tile's picture.
		tile.Clear();
		Assert.All(digits, d => Assert.False(d.activeSelf));
		Assert.Equal(0, tile.incentiveId);
		Assert.Empty(DlcManagerTests.Loaded());

		// Set up again after a clear, the tile loads and shows its new reward.
		tile.Setup(1, 330002, 7, 0, 0, false);
		Frames(1);
		Assert.Equal("330002", Get<UITexture>(tile, "mUiItem").mainTexture.name);
	}
}
