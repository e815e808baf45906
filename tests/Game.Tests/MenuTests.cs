using System.Linq;
using System.Reflection;
using Belletra;
using UnityEngine;

/// <summary>
/// Helpers of the menu tests: the menu objects of the boot scene, presses the NGUI way and the
/// texts the NGUI labels show.
/// </summary>
public abstract class MenuTests : SceneTest
{
	/// <summary>
	/// Frames outlasting a page or dialog transition.
	/// </summary>
	internal const int SETTLE = 10;

	protected MenuTests()
	{
		ResetStatics();
	}

	/// <summary>
	/// Clears what the menu classes keep from an earlier test, and sets Env's servers to PC.
	/// </summary>
	internal static void ResetStatics()
	{
		foreach (System.Type type in new[] { typeof(GuiTrigger), typeof(SocialPlatform), typeof(MenuServerLogin), typeof(MenuBootLoadText), typeof(CommunicationErrorWatcher) })
		{
			ClearStatics(type);
		}
		foreach (string flag in new[] { "mIsStarted", "mIsComplete" })
		{
			typeof(MenuFirstStart).GetField(flag, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		}
		MenuFlow.ResetFlow();
		Env.actionServerType = Env.ActionServerType.PC;
		Env.fileServerType = Env.FileServerType.PC;
	}

	/// <summary>
	/// The "Global State" texts, the page and dialog stacks, the social platform with its
	/// handlers, and the login window (MenuServerLogin with its GuiTrigger), started.
	/// </summary>
	internal static void BootMenus()
	{
		new GameObject("Global State").AddComponent<LanguageStrings>();
		Add<MenuStack>();
		Add<DialogStack>();
		SocialPlatform.Init(Add<NoahHandler>());
		Add<NoahPartyHandler>();
		GameObject window = new GameObject("MenuServerLogin");
		window.AddComponent<GuiTrigger>();
		window.AddComponent<MenuServerLogin>();
		Frames(1);
	}

	/// <summary>
	/// The boot caption with its label, hidden until the first caption.
	/// </summary>
	internal static UILabel AddBootCaption()
	{
		MenuBootLoadText caption = Add<MenuBootLoadText>();
		UILabel label = AddChild<UILabel>(caption);
		label.gameObject.SetActive(false);
		Set(caption, "m_label", label);
		return label;
	}

	internal static string Text(string key)
	{
		return LanguageStrings.First.GetString(key);
	}

	/// <summary>
	/// The active button with that caption.
	/// </summary>
	internal static GameObject Button(string caption)
	{
		return EngineRuntime.AllObjects.FirstOrDefault(go => go.activeInHierarchy && go.GetComponent<UIButtonMessage>() != null && go.GetComponent<UILabel>().text == caption);
	}

	internal static void Press(string caption)
	{
		Button(caption).SendMessage("OnClick");
		Frames(SETTLE);
	}

	/// <summary>
	/// An active label shows text.
	/// </summary>
	internal static bool Shows(string text)
	{
		return EngineRuntime.AllObjects.Any(go => go.activeInHierarchy && go.GetComponent<UILabel>() != null && go.GetComponent<UILabel>().text == text);
	}
}
