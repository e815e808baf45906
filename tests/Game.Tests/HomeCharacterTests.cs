/*
 * Checks the character page: which characters the list shows, how selecting one works, the skill
 * level row, the unlock cost panel and the use button. The widgets are built by hand and their
 * private fields are set by reflection before activation. LoadData boots the database and
 * messages, and Pictures points the file server at the test folder. Both are internal so other
 * test classes can reuse them. The list test also moves the server clock past a character's close
 * date and checks that the character drops out of the list.
 */
using System;
using System.IO;
using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The character select list and its buttons, the skill row, the unlock cost and the use
/// button, built as the character page holds them.
/// </summary>
public class HomeCharacterTests : SceneTest
{
	/// <summary>
	/// Counts the OnCharacterSelect events that the list and its buttons raise.
	/// </summary>
	class Selections
	{
		public int m_count;

		void Event_OnCharacterSelect()
		{
			m_count++;
		}
	}

	/// <summary>
	/// The boot components with the messages and the database loaded from the file server.
	/// </summary>
	internal static void LoadData()
	{
		// Statics of the four boot types are cleared so no singleton or loaded data from another
		// test remains.
		foreach (Type type in new[] { typeof(FileVersionManager), typeof(DbManager), typeof(LanguageStrings), typeof(DLCManager) })
		{
			ClearStatics(type);
		}
		new GameObject("Global State").AddComponent<LanguageStrings>();
		Add<BelletraComponents>();
		// One frame lets the boot components start up before the database is downloaded again.
		Frames(1);
		DbManager.Instance.ReDownload();
	}

	/// <summary>
	/// Moves the file server to the test's folder, holding a placeholder picture for each id.
	/// </summary>
	internal static void Pictures(string dataDir, params int[] ids)
	{
		Application.dataPath = Path.Combine(dataDir, "a", "b");
		string folder = Path.Combine(dataDir, "ServerData", "Common", "_en", "Texture");
		Directory.CreateDirectory(folder);
		foreach (int id in ids)
		{
			// Every id gets a copy of the same placeholder bundle, so each picture shows the
			// texture named "330001".
			File.Copy(Path.Combine(Root, "ServerData", "Common", "_en", "Texture", "330001.unity3d"), Path.Combine(folder, id + ".unity3d"));
		}
	}

	static T Inactive<T>(string name = null) where T : Component
	{
		GameObject go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	[Fact]
	public void OnlyOpenCharactersAreListedAndAPressSelectsAndHighlightsOne()
	{
		LoadData();
		Pictures(m_dataDir, 340000, 340001);
		Add<ServerInterface>();
		for (int i = 0; i < 8; i++)
		{
			// Eight character states are added, and only the one at index 1 is unlocked.
			ServerInterface.PlayerState.m_characterStates.Add(new ServerCharacterState { Status = i == 1 ? ServerCharacterState.CharacterStatus.Unlocked : ServerCharacterState.CharacterStatus.Locked });
		}
		CharacterManager.SetCurrentCharacterId(Constants.MakeId(Constants.ID_TYPE_CHARACTER, 0));
		MenuCharacterList list = Inactive<MenuCharacterList>();
		GameObject[] items = Enumerable.Range(0, 8).Select(i => Inactive<UISprite>("Chara" + i).gameObject).ToArray();
		GameObject[] marks = { new GameObject("Unlocked"), new GameObject("Locked") };
		Set(list, "m_characterListItems", items);
		Set(list, "m_checkUnlock", marks);
		MenuCharacterSelectButton[] buttons = new MenuCharacterSelectButton[2];
		for (int i = 0; i < 2; i++)
		{
			buttons[i] = items[i].AddComponent<MenuCharacterSelectButton>();
			Set(buttons[i], "m_character", (CharacterManager.Type)i);
			Set(buttons[i], "m_charaImage", AddChild<UITexture>(buttons[i]));
			Set(buttons[i], "m_selectedImage", AddChild<UISprite>(buttons[i]));
		}
		Selections selections = new Selections();
		EventDispatch.RegisterInterest("OnCharacterSelect", selections);

		list.gameObject.SetActive(true);
		Frames(2);
		// The database opens the last character in the future.
		Assert.Equal(new[] { true, true, true, true, true, true, true, false }, items.Select(item => item.activeSelf));
		Assert.Equal("330001", Get<UITexture>(buttons[1], "m_charaImage").mainTexture.name);
		// Opening the list raises one selection event and highlights button 0, the current
		// character. Character 0 is locked, so the second mark, "Locked", is shown.
		Assert.Equal(1, selections.m_count);
		Assert.True(Get<UISprite>(buttons[0], "m_selectedImage").enabled);
		Assert.True(marks[1].activeSelf);

		// Pressing button 1 selects type 1 and raises a second event. The highlight moves to
		// button 1, and the "Unlocked" mark replaces the "Locked" one.
		buttons[1].SendMessage("OnClick");
		Assert.Equal((CharacterManager.Type)1, MenuCharacterList.CurrentCharacterSelection);
		Assert.Equal(2, selections.m_count);
		Assert.Equal(new[] { false, true }, buttons.Select(b => Get<UISprite>(b, "m_selectedImage").enabled));
		Assert.Equal(new[] { true, false }, marks.Select(m => m.activeSelf));

		// The server's clock (the device's plus the difference it reported) decides.
		BelletraComponents.Instance.TimeDifference = DataMediator.GetCharacterCloseDateByIndex(1) - Utility.GetCurrentUnixTime() + 60;
		list.gameObject.SetActive(false);
		list.gameObject.SetActive(true);
		Assert.False(items[1].activeSelf);
	}

	[Fact]
	public void SkillRowUnlockCostAndUseButtonShowTheirState()
	{
		MenuCharacterSkill skill = Add<MenuCharacterSkill>();
		UISprite[] bodies = Enumerable.Range(0, 5).Select(i => AddChild<UISprite>(skill)).ToArray();
		UISprite[] shadows = Enumerable.Range(0, 5).Select(i => AddChild<UISprite>(skill)).ToArray();
		Set(skill, "m_arrowBody", bodies);
		Set(skill, "m_arrowShadow", shadows);
		foreach (string field in new[] { "m_comment", "m_ringCount", "m_maxText" })
		{
			Set(skill, field, AddChild<UILabel>(skill, field));
		}
		Set(skill, "m_ringIcon", AddChild<UISprite>(skill));
		GameObject levelUp = new GameObject("LevelUp");
		GameObject max = new GameObject("Max");
		Set(skill, "m_buttonLvUp", levelUp);
		Set(skill, "m_buttonMax", max);

		// With level 2 of 4, two arrow bodies and four shadows are lit. The cost of 300 is shown,
		// MAX is hidden, and the level-up button is active.
		skill.Setting(false, 2, 4, 300, "Faster");
		Assert.Equal(new[] { true, true, false, false, false }, bodies.Select(s => s.enabled));
		Assert.Equal(new[] { true, true, true, true, false }, shadows.Select(s => s.enabled));
		Assert.Equal("300", Get<UILabel>(skill, "m_ringCount").text);
		Assert.Equal(new[] { true, false, true, false }, new[] { Get<UILabel>(skill, "m_ringCount").enabled, Get<UILabel>(skill, "m_maxText").enabled, levelUp.activeSelf, max.activeSelf });
		// At the top level MAX shows in place of the cost, and the level-up button goes.
		skill.Setting(false, 4, 4, 300, "Faster");
		Assert.Equal(new[] { false, true, false, true }, new[] { Get<UILabel>(skill, "m_ringCount").enabled, Get<UILabel>(skill, "m_maxText").enabled, levelUp.activeSelf, max.activeSelf });

		MenuCharacterUnlock unlock = Add<MenuCharacterUnlock>();
		GameObject mission = AddChild<UILabel>(unlock).gameObject;
		Set(unlock, "m_missionObj", mission);
		Set(unlock, "m_missionNo", mission.GetComponent<UILabel>());
		Set(unlock, "m_ringCount", AddChild<UILabel>(unlock));
		Set(unlock, "m_lockIcon", AddChild<UISprite>(unlock));
		// A cost of 500 and mission 3 are written to their labels.
		unlock.Setting(500, 3);
		Assert.Equal(new[] { "500", "3" }, new[] { Get<UILabel>(unlock, "m_ringCount").text, mission.GetComponent<UILabel>().text });
		// A mission number of -1 hides the mission object.
		unlock.Setting(500, -1);
		Assert.False(mission.activeSelf);
		// A cost of 0 hides the whole unlock panel.
		unlock.Setting(0, 3);
		Assert.False(unlock.gameObject.activeSelf);

		MenuCharacterUseButton use = Add<MenuCharacterUseButton>();
		GameObject overlay = new GameObject("Lock");
		Set(use, "m_unlockObject", overlay);
		UIButtonMessage message = use.gameObject.AddComponent<UIButtonMessage>();
		message.functionName = "Used";
		Behaviour[] effects = { use.gameObject.AddComponent<UIButtonScale>(), use.gameObject.AddComponent<UIButtonOffset>(), use.gameObject.AddComponent<UIButtonSound>(), message };
		// Unlock false shows the lock overlay and disables the scale, offset, sound and message
		// behaviours of the button. Unlock true reverses both.
		use.Unlock = false;
		Assert.True(overlay.activeSelf);
		Assert.All(effects, effect => Assert.False(effect.enabled));
		use.Unlock = true;
		Assert.False(overlay.activeSelf);
		Assert.All(effects, effect => Assert.True(effect.enabled));
	}
}
