/*
 * Runs the after-login flow of the boot menus against a nested Server object, which answers each
 * request the flow raises and records how the flow ended. StartAfterLogin builds the boot menus,
 * the caption and MenuServerLoginAfter. It registers the Server for the flow's events and seeds
 * LoginState's agreement flag and nickname. It then fires StartAfterLoginFlow, and each test
 * steers the flow by pressing buttons by caption. LoginState is static and shared, so every test
 * seeds it before the flow starts. DataLoads is used only by the version-watcher test, which
 * counts forced background loads of all data.
 */
using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The login window at boot, and the after-login flow driven from behind the service-end check.
/// </summary>
public class MenuLoginTests : MenuTests
{
	/// <summary>
	/// Answers the flow's requests as the game server would, and keeps what the flow reports.
	/// </summary>
	class Server
	{
		/// <summary>
		/// Counts ServerLogin events; the handler raises no reply.
		/// </summary>
		public int m_logins;
		public bool m_failAgreement;
		/// <summary>
		/// Null until FinishAfterLoginFlow arrives, then the flag the flow finished with; the tests
		/// expect true after a takeover and false after a new player names themselves.
		/// </summary>
		public bool? m_finished;
		/// <summary>
		/// Null until the flow reports an error, so a test can tell an error end from a finish.
		/// </summary>
		public ServerInterface.StatusCode? m_error;

		void Event_ServerLogin(string altId, string id)
		{
			m_logins++;
		}

		void Event_ServerChkAgreementNotice()
		{
			// With m_failAgreement set, the agreement request fails with OtherError; the failure
			// test expects that code to come back through ErrorAfterLoginFlow.
			if (m_failAgreement)
			{
				EventDispatch.GenerateEvent("ServerChkAgreementNotice_Failed", ServerInterface.StatusCode.OtherError);
				return;
			}
			EventDispatch.GenerateEvent("ServerChkAgreementNotice_Succeeded");
		}

		void Event_ServerAccountTransfer(string code, string password)
		{
			// Only the pair CODE and secret succeeds, replying with the alternate id user-2, which
			// the first test then expects in SocialPlatform.AltId; any other pair fails with
			// FailedTakeoverAccount.
			if (code == "CODE" && password == "secret")
			{
				EventDispatch.GenerateEvent("ServerAccountTransfer_Succeeded", "user-2");
				return;
			}
			EventDispatch.GenerateEvent("ServerAccountTransfer_Failed", ServerInterface.StatusCode.FailedTakeoverAccount);
		}

		void Event_ServerSetNickname(string nickname)
		{
			// The nickname is stored before the success reply, so LoginState holds it by the time
			// the flow continues.
			ServerInterface.LoginState.m_nickName = nickname;
			EventDispatch.GenerateEvent("ServerSetNickname_Succeeded");
		}

		void Event_FinishAfterLoginFlow(bool isRequestLogin)
		{
			m_finished = isRequestLogin;
		}

		void Event_ErrorAfterLoginFlow(ServerInterface.StatusCode statusCode)
		{
			m_error = statusCode;
		}
	}

	class DataLoads
	{
		public int m_background;

		void Event_LoadRequiredData(MenuLoadRequiredData.emTarget target, bool isForce, bool isBackground)
		{
			// Adds one only for a forced background load of every target; any other load adds
			// zero.
			m_background += (target == MenuLoadRequiredData.emTarget.All && isForce && isBackground) ? 1 : 0;
		}
	}

	/// <summary>
	/// The boot caption label; the first test expects it hidden while the flow's windows show and
	/// active again once the flow finishes.
	/// </summary>
	UILabel m_caption;

	/// <summary>
	/// Interest is registered and LoginState seeded before StartAfterLoginFlow fires, so the flow's
	/// first requests reach the Server and the flow reads this test's agreement and nickname. A
	/// test can pass a Server that is already configured, for example one with m_failAgreement set.
	/// </summary>
	Server StartAfterLogin(bool agreement, string nickname, Server server = null)
	{
		BootMenus();
		m_caption = AddBootCaption();
		Add<MenuServerLoginAfter>();
		Frames(1);
		MenuBootLoadText.NextText();
		server = server ?? new Server();
		EventDispatch.RegisterInterest(new[] { "ServerLogin", "ServerChkAgreementNotice", "ServerAccountTransfer", "ServerSetNickname", "FinishAfterLoginFlow", "ErrorAfterLoginFlow" }, server);
		ServerInterface.LoginState.m_agreementFlg = agreement;
		ServerInterface.LoginState.m_nickName = nickname;
		EventDispatch.GenerateEvent("StartAfterLoginFlow");
		// SETTLE frames let the flow's first window finish its transition before the test presses
		// anything.
		Frames(SETTLE);
		return server;
	}

	static UIInput[] Inputs()
	{
		// Active input fields in object order; the takeover test relies on that order, with index
		// 0 for the code and index 1 for the password.
		return EngineRuntime.AllObjects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<UIInput>()).Where(input => input != null).ToArray();
	}

	[Fact]
	public void AfterLoginAsksForTheTermsThenTakesAnAccountOver()
	{
		Server server = StartAfterLogin(true, null);
		Assert.False(m_caption.gameObject.activeSelf);

		// Disagree shows a popup, and its OK returns to the terms choice, so Agree can be pressed
		// next.
		Press("Disagree");
		Assert.True(Shows(Text("POPUP_NOT_AGREEMENT")));
		Press("OK");
		Press("Agree");
		// Agree clears the flag that made the flow ask for the terms.
		Assert.False(ServerInterface.LoginState.m_agreementFlg);

		Press("Take Over");
		UIInput[] inputs = Inputs();
		inputs[0].text = "CODE";
		inputs[1].text = "wrong";
		// The wrong password fails the takeover, and the failure dialog shows Close; the same
		// input fields are reused for the second try.
		Press("OK");
		Assert.NotNull(Button("Close"));
		inputs[1].text = "secret";
		Press("OK");
		Assert.True(Shows(Text("TRANSFER_PASSWORD_SUCCESS")));
		Press("OK");

		Assert.Equal("user-2", SocialPlatform.AltId);
		Assert.True(server.m_finished);
		Assert.True(m_caption.gameObject.activeSelf);
	}

	[Fact]
	public void AFirstPlayerEntersANameAndCloseGoesBackToTheChoice()
	{
		Server server = StartAfterLogin(false, null);

		Press("New Game");
		// Close returns to the New Game / Take Over choice, so New Game has to be pressed again
		// before the name field shows.
		Press("Close");
		Press("New Game");
		Inputs()[0].text = "Runner";
		Press("OK");

		Assert.Equal("Runner", ServerInterface.LoginState.m_nickName);
		Assert.False(server.m_finished);
	}

	[Fact]
	public void ASavedNicknameWithAnNgWordIsReplaced()
	{
		// Clearing the statics lets Create build a fresh word list for this test.
		ClearStatics(typeof(NGWordManager));
		NGWordManager.Create();
		// A saved value of 1 makes the flow check the saved nickname; the test expects it to be 0
		// after the check.
		PlayerPrefs.SetInt("Pref_NGWord_Check", 1);
		Server server = StartAfterLogin(false, "xBadWordx");

		// Each letter of the word between the outer x's is masked, so xBadWordx turns into x plus
		// seven asterisks plus x.
		Assert.True(Shows(string.Format(Text("ALERT_NG_NICKNAME"), "x*******x")));
		Press("OK");

		Assert.Equal("x*******x", ServerInterface.LoginState.m_nickName);
		Assert.Equal(0, PlayerPrefs.GetInt("Pref_NGWord_Check", 1));
		Assert.False(server.m_finished);
	}

	[Fact]
	public void AMissingServerNgWordFileFallsBackToTheDefaultList()
	{
		ClearStatics(typeof(NGWordManager));
		ClearStatics(typeof(FileVersionManager));
		NGWordManager.Create();
		FileVersionManager.Create();
		// Announces server version 2 of the word file under a name the test never provides, and
		// the default list still has to mask the nickname.
		FileVersionManager.Instance.GetInfo(Constants.FILE_NGWORD).SetNewVersion(2, "ngword_00000002.txt");
		Server server = StartAfterLogin(false, "xBadWordx");

		Assert.True(Shows(string.Format(Text("ALERT_NG_NICKNAME"), "x*******x")));
		Press("OK");
		Assert.False(server.m_finished);
	}

	[Fact]
	public void OnceWatchedANewerDataVersionIsLoadedOnceInTheBackground()
	{
		BootMenus();
		FileVersionManager.Create();
		ClientDataVersionWatcher watcher = Add<ClientDataVersionWatcher>();
		DataLoads loads = new DataLoads();
		EventDispatch.RegisterInterest("LoadRequiredData", loads);
		// One above the current update-list version, so the watcher sees newer data once it
		// watches.
		int version = FileVersionManager.Instance.GetInfo(Constants.FILE_UPDATE_LIST).currentVersion + 1;
		try
		{
			ServerParam.updateListVersion = version;
			Frames(2);
			// Before BeginWatch the newer version starts no load.
			Assert.Equal(0, loads.m_background);
			watcher.BeginWatch();
			Frames(2);
			Assert.Equal(1, loads.m_background);
			EventDispatch.GenerateEvent("OnFinishedLoadingRequiredData", false, MenuLoadRequiredData.emTarget.All, 0, false, true);
			Frames(2);
			// The count stays 1 after the load reports finished, so a finished load does not start
			// another.
			Assert.Equal(1, loads.m_background);
		}
		finally
		{
			// ServerParam is static and is put back so later tests see no newer version.
			ServerParam.updateListVersion = 0;
		}
	}

	[Fact]
	public void AFailedAgreementRequestEndsTheFlowInAnError()
	{
		Server server = StartAfterLogin(true, null, new Server { m_failAgreement = true });

		Press("Agree");

		Assert.Equal(ServerInterface.StatusCode.OtherError, server.m_error);
		Assert.Null(server.m_finished);
		// The flag stays true because the failed request never confirmed agreement.
		Assert.True(ServerInterface.LoginState.m_agreementFlg);
	}
}
