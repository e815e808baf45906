/*
 * Builds the boot scene and works through the test menu by queued clicks and typing, checking what
 * each screen shows or changes. The tests cover the main screen, the keyboard, NG word, Noah, RSA
 * and purchase screens, the debug purchase menu and the Go Game handoff. Boot, Click and Type
 * advance frames after queuing input so the screens act before the asserts. Shows matches text
 * anywhere in the last frame's controls, and Active looks for an active object with a given
 * component.
 */
using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The test menu and the boot components, built as host/ builds the boot scene.
/// </summary>
public class TestMenuTests : MenuTests
{
	/// <summary>
	/// A settings subclass that does nothing on init, reports LAN reachability and counts
	/// ClearBadgeCount calls; the test only constructs it and then expects a pause followed by a
	/// resume to clear the badge once.
	/// </summary>
	class CountingSettings : BelletraPlatformSettings
	{
		public int m_cleared;

		protected override void Intialize()
		{
		}

		public override NetworkReachability GetNetworkReachability()
		{
			return NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		public override void ClearBadgeCount()
		{
			m_cleared++;
		}
	}

	/// <summary>
	/// Two frames let the boot components start before the test checks them.
	/// </summary>
	TestBootState Boot()
	{
		TestBootState state = BootScene.Build();
		Frames(2);
		return state;
	}

	static void Click(string text)
	{
		EngineRuntime.QueueClick(text);
		Frames(2);
	}

	static void Type(int field, string text)
	{
		EngineRuntime.QueueTyping(field, text);
		Frames(1);
	}

	static bool Shows(string text)
	{
		// Matches anywhere in a control's text and, unlike the server screen helper, expects every
		// control to have text.
		return EngineRuntime.LastFrameControls.Any(c => c.Text.Contains(text));
	}

	static bool Active<T>() where T : Component
	{
		return EngineRuntime.AllObjects.Any(o => o.activeInHierarchy && o.GetComponent<T>() != null);
	}

	[Fact]
	public void BootCreatesTheManagersAndResumeClearsTheBadge()
	{
		Boot();

		Assert.True(SocialPlatform.IsInit);
		Assert.True(Get<bool>(NoahPartyHandler.Instance, "m_isSigninSuccess"));

		CountingSettings settings = new CountingSettings();
		EngineRuntime.ApplicationPause(true);
		Assert.Equal(0, settings.m_cleared);
		EngineRuntime.ApplicationPause(false);
		Assert.Equal(1, settings.m_cleared);
	}

	[Fact]
	public void MainScreenKeepsTheLoginIdAndOpensEachScreen()
	{
		Boot();
		Type(0, "player42");
		// The app quits, the engine is reset and the same data path is set, so the second boot
		// reads back "player42".
		EngineRuntime.ApplicationQuit();

		// The next start reads the id back.
		EngineRuntime.Reset();
		Application.persistentDataPath = m_dataDir;
		Boot();
		Assert.Contains(EngineRuntime.LastFrameControls, c => c.Kind == "TextField" && c.Text == "player42");

		string[] buttons = { "Test Server", "Test NGWORD", "Test Noah", "Test Pnote", "Test Purchase", "Test Keyboard", "Test Rsa" };
		foreach (string button in buttons)
		{
			Click(button);
			Assert.False(Active<TestBoot_TestMain>());
			Click("Back");
			// Each test screen hides the main screen, and Back brings it back.
			Assert.True(Active<TestBoot_TestMain>(), button);
		}

		PlayerPrefs.SetString("saved", "x");
		Click("Reset Player Data");
		// Reset Player Data clears PlayerPrefs, so the saved key falls back to "none".
		Assert.Equal("none", PlayerPrefs.GetString("saved", "none"));

		Assert.Equal(-1, Application.targetFrameRate);
		Click("-1");
		Click("30");
		Click("60");
		// Clicking -1, 30 and 60 in turn leaves targetFrameRate at -1, where it started.
		Assert.Equal(-1, Application.targetFrameRate);
		Assert.True(Shows("deviceModel:[" + SystemInfo.deviceModel + "]"));
		Assert.True(Shows("buildTime:" + Utility.GetDayStringFromUNIXTime(Env.BuildTime)));

		// Go Game hands the ids to the boot components.
		Type(0, "player7");
		Click("Go Game");
		// Go Game hands the typed id to BelletraComponents and removes every object with
		// TestBootState.
		Assert.Equal("player7", BelletraComponents.Instance.TestLoginId);
		Assert.DoesNotContain(EngineRuntime.AllObjects, o => o.GetComponent<TestBootState>() != null);
	}

	[Fact]
	public void KeyboardOpensWithTheChosenOptionsAndShowsTheText()
	{
		Boot();
		Click("Test Keyboard");
		Click("Default");
		Click("MultiLine:OFF");
		Click("Limit:OFF");
		Click("Open");
		// The keyboard is read from the screen's private field; clicking "MultiLine:OFF" turns
		// multiline on, as the assert shows.
		TouchScreenKeyboard keyboard = Get<TouchScreenKeyboard>(EngineRuntime.AllObjects.First(o => o.GetComponent<TestBoot_TestKeyboard>() != null).GetComponent<TestBoot_TestKeyboard>(), "m_keyboard");
		Assert.Equal((TouchScreenKeyboardType)1, keyboard.type);
		Assert.True(keyboard.multiline);
		Assert.False(keyboard.secure);

		EngineRuntime.QueueKeyboardText("ab-1 2");
		Frames(2);
		// Typing "ab-1 2" shows "ab12", without the hyphen and the space.
		Assert.True(Shows("Input:ab12"));
	}

	[Fact]
	public void NgWordScreenFindsListedWords()
	{
		Boot();
		Click("Test NGWORD");
		Assert.True(Shows("isLoaded : False"));
		Click("Load from Resources");
		Assert.True(Shows("isLoaded : True"));
		Assert.True(Shows("HashSet.Count=" + NGWordManager.Instance.GetRegisteredCount()));

		Type(0, "my BadWord name");
		Click("Check");
		// "BadWord" is masked as seven asterisks, one per letter.
		Assert.True(Shows("Contains NG word!!! : [my ******* name]"));
		Type(0, "hello");
		Click("Check");
		Assert.True(Shows("Legal text : [hello]"));
	}

	[Fact]
	public void NoahButtonsReachTheSdkAndItsAnswersTheHandlers()
	{
		Boot();
		Click("Test Noah");
		Assert.True(Shows("is ready:True"));
		Assert.True(Shows("Noah ID:" + NoahUnity.Noah.Instance.GetNoahID()));

		NoahHandler.Instance.IsOpenBanner = true;
		Click("Banner");
		// Pressing Banner sets IsOpenBanner back to false.
		Assert.False(NoahHandler.Instance.IsOpenBanner);

		Click("Debug Mode");
		Assert.True(Shows("debug mode:True"));
		Click("Setup");
		Assert.NotNull(NoahUnity.NoahParty.Instance.playCallback);
	}

	[Fact]
	public void RsaScreenDecryptsWhatItEncrypted()
	{
		Boot();
		Click("Test Rsa");
		Type(0, "secret text");
		Click("Encrypt");
		// The second text field holds the encrypted text, which Decrypt turns back into the input.
		string encrypted = EngineRuntime.LastFrameControls.Where(c => c.Kind == "TextField").ElementAt(1).Text;
		Assert.NotEqual(string.Empty, encrypted);
		Assert.NotEqual("secret text", encrypted);
		Click("Decrypt");
		Assert.True(Shows("Decrypted : secret text"));
	}

	[Fact]
	public void PurchaseEndsUnpaidAndTheProductIdsAreSaved()
	{
		Boot();
		Click("Test Purchase");
		Assert.Equal("YOUR_DEVELOPMENT_LICENSE_KEY", XeLib.Purchase.licenceKey);
		Assert.True(Shows("Unsent:0"));
		// The product id goes into the second text field; Back saves it under
		// "Purchase.Product[00]".
		Type(1, "com.example.pack.gold");
		Click("RequestProduct");
		Click("GetProduct");
		Assert.True(Shows("gold"));
		Click("Payment");
		Assert.True(Shows("State : Canceled"));
		Assert.NotEqual(XeLib.PurchaseState.Purchased, XeLib.Purchase.state);
		Click("Back");
		Assert.Equal("com.example.pack.gold", PlayerPrefs.GetString("Purchase.Product[00]", string.Empty));
	}

	[Fact]
	public void DebugPurchaseOpensAtGameStartAndPaysNothing()
	{
		// Added without booting; opening the menu pauses time, and Exit sets it back to 1.
		DebugPurchase debug = Add<DebugPurchase>();
		Frames(1);
		Assert.False(debug.IsOpenMenu());
		debug.OpenMenuInGameStart();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("YOUR_LICENSE_KEY_HERE", XeLib.Purchase.licenceKey);
		Click("RequestProduct");
		Click("GetProduct");
		Assert.True(Shows("sdl.00"));
		Click("Payment");
		Assert.True(Shows("State : Canceled"));
		Click("Exit");
		Assert.False(debug.IsOpenMenu());
		Assert.Equal(1f, Time.timeScale);
		Assert.EndsWith(".sdl.00", PlayerPrefs.GetString("Purchase.Product[00]", string.Empty));
	}

	/// <summary>
	/// Counts ServerLogin requests; EventDispatch reaches its Event_ method once the instance is
	/// registered.
	/// </summary>
	class LoginRequests
	{
		public int m_count;

		void Event_ServerLogin(string altId, string id)
		{
			m_count++;
		}
	}

	[Fact]
	public void GoGameClosesTheMenuAndTheLoginShowsTheCloseNotice()
	{
		Boot();
		LoginRequests requests = new LoginRequests();
		EventDispatch.RegisterInterest("ServerLogin", requests);
		Click("Go Game");
		// Ten frames let the Go Game flow run; the close notice shows the service end message, and
		// no ServerLogin request is counted.
		Frames(10);

		Assert.False(Active<TestBootState>());
		Assert.True(MenuStack.Instance.GetPage(MenuStack.Type.NoticeClose).Visible);
		Assert.Contains(EngineRuntime.AllObjects, o => o.activeInHierarchy && o.GetComponent<UILabel>() != null && o.GetComponent<UILabel>().text == LanguageStrings.First.GetString("GAME_SERVICE_END_ERROR"));
		Assert.Equal(0, requests.m_count);
	}
}
