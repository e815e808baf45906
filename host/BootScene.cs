using System;
using System.IO;
using Belletra;
using UnityEngine;

/// <summary>
/// The run's settings and the boot scene's objects, as the engine would load them.
/// </summary>
public static class BootScene
{
	/// <summary>
	/// The repository's root, found from the program's folder.
	/// </summary>
	public static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.sln")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return dir;
	}

	/// <summary>
	/// Data paths and server types of a run on this machine: Env's PC file path
	/// (dataPath + "/../../ServerData/") lands on ServerData/, the action server is localhost.
	/// </summary>
	public static void Configure(string root, string saveDir)
	{
		Application.dataPath = Path.Combine(root, "host", "Data");
		Application.persistentDataPath = saveDir;
		EngineRuntime.ResourcesPath = Path.Combine(root, "Resources");
		Env.actionServerType = Env.ActionServerType.PC;
		Env.fileServerType = Env.FileServerType.PC;
	}

	/// <summary>
	/// The boot scene, started by one frame, then the test menu's scene with each screen, only
	/// Main active: the menu reads what the boot components set up (the social platform).
	/// </summary>
	public static TestBootState Build()
	{
		BuildBoot();
		EngineRuntime.Frame();
		return BuildTestMenu();
	}

	/// <summary>
	/// The boot scene's objects.
	/// </summary>
	public static void BuildBoot()
	{
		new GameObject("BelletraComponents").AddComponent<BelletraComponents>();
		new GameObject("PlugInController").AddComponent<PlugInController>();
		new GameObject("ServerInterface").AddComponent<ServerInterface>();
		new GameObject("NoahHandler").AddComponent<NoahHandler>();
		new GameObject("NoahPartyHandler").AddComponent<NoahPartyHandler>();
		new GameObject("Global State").AddComponent<LanguageStrings>();
		new GameObject("MenuStack").AddComponent<MenuStack>();
		new GameObject("DialogStack").AddComponent<DialogStack>();

		// The login window: its GuiTrigger first, as the page holds it.
		GameObject login = new GameObject("MenuServerLogin");
		login.AddComponent<GuiTrigger>();
		login.AddComponent<MenuServerLogin>();
		new GameObject("MenuServerLoginAfter").AddComponent<MenuServerLoginAfter>();
		GameObject loader = new GameObject("MenuLoadRequiredData");
		loader.AddComponent<GuiTrigger>();
		loader.AddComponent<MenuLoadRequiredData>();
		MenuBootLoadText caption = new GameObject("MenuBootLoadText").AddComponent<MenuBootLoadText>();
		UILabel captionLabel = NGUITools.AddChild<UILabel>(caption.gameObject);
		captionLabel.gameObject.SetActive(false);
		SetField(caption, "m_label", captionLabel);

		ErrorDialogProperties errorDialog = new GameObject("ErrorDialog").AddComponent<ErrorDialogProperties>();
		CommunicationErrorWatcher watcher = new GameObject("CommunicationErrorWatcher").AddComponent<CommunicationErrorWatcher>();
		SetField(watcher, "m_dialogProperties", errorDialog);
		new GameObject("ClientDataVersionWatcher").AddComponent<ClientDataVersionWatcher>();
		new GameObject("GameState").AddComponent<GameState>();
	}

	/// <summary>
	/// The test menu with each screen, only Main active.
	/// </summary>
	public static TestBootState BuildTestMenu()
	{

		EventDispatch.RegisterInterest(TestBootRoot.OnDestroiedEventName, new GameStart());
		GameObject root = new GameObject("TestBoot");
		root.AddComponent<TestBootRoot>();
		GameObject stateObject = new GameObject("TestBootState");
		stateObject.transform.parent = root.transform;
		TestBootState state = stateObject.AddComponent<TestBootState>();
		SetField(state, "mTestMain", Screen<TestBoot_TestMain>(root, true));
		SetField(state, "mTestServer", Screen<TestBoot_TestServer>(root, false));
		SetField(state, "mTestRsa", Screen<TestBoot_TestRsa>(root, false));
		SetField(state, "mTestPurchase", Screen<TestBoot_TestPurchase>(root, false));
		SetField(state, "mTestNgWord", Screen<TestBoot_TestNgWord>(root, false));
		SetField(state, "mTestNoah", Screen<TestBoot_TestNoah>(root, false));
		SetField(state, "mTestPnote", Screen<TestBoot_TestPnote>(root, false));
		SetField(state, "mTestKeyboard", Screen<TestBoot_TestKeyboard>(root, false));
		// The AssetBundle screen frames its models with the camera named "Main Camera".
		new GameObject("Main Camera").AddComponent<Camera>();
		SetField(state, "mTestTexture", TextureScreen<TestBoot_TestTexture>(root));
		SetField(state, "mTestAssetBundle", TextureScreen<TestBoot_TestAssetBundle>(root));
		return state;
	}

	private static T Screen<T>(GameObject root, bool active) where T : Component
	{
		GameObject screen = new GameObject(typeof(T).Name);
		screen.SetActive(active);
		screen.transform.parent = root.transform;
		return screen.AddComponent<T>();
	}

	/// <summary>
	/// An inactive screen with the texture widget it shows its pictures on.
	/// </summary>
	private static T TextureScreen<T>(GameObject root) where T : Component
	{
		T screen = Screen<T>(root, false);
		SetField(screen, "mUITexture", NGUITools.AddChild<UITexture>(screen.gameObject));
		return screen;
	}

	/// <summary>
	/// Sets a serialized field, as the scene's data would.
	/// </summary>
	private static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
	}

	/// <summary>
	/// When the test menu closes, the game's login starts under the first boot caption.
	/// </summary>
	private class GameStart
	{
		private void Event_OnDestroiedTestBoot()
		{
			MenuBootLoadText.NextText();
			MenuServerLogin.Show(MenuServerLogin.Mode.BOOT);
		}
	}
}
