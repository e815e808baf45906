/*
 * Runs the login sequence as a singleton component. Show starts a coroutine that opens the window,
 * registers for the events listed in m_interests and begins a platform login. Each event has a
 * matching Event_ handler, and each handler raises the next request: server login or re-login,
 * then required data, then the after-login flow on boot or reset, then player state, the item list
 * and, optionally, last week's ranking. Every failure goes through Event_ServerLogin_Failed, which
 * may switch server once and retry. Otherwise it ends the run through NoticeOnEndLoginFlows.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Belletra;

public class MenuServerLogin : MonoBehaviour
{
	/// <summary>
	/// Set in Start. All static members except Reset dereference it, so they need an instance whose
	/// Start has run.
	/// </summary>
	static MenuServerLogin s_instance = null;
	
	public enum Mode
	{
		BOOT,
		RESET,
		TIMEOUT,
		RESUME,
	}

	private static string[] m_interests = new string[]
    {
		"SPLogin_Success",
		"SPLogin_Fail",
		"ServerLogin_Succeeded",
		"ServerLogin_Failed",
		"ServerReLogin_Succeeded",
		"ServerReLogin_Failed",
		"OnFinishedLoadingRequiredData",
		"ServerRetrievePlayerState_Succeeded",
		"ServerRetrievePlayerState_Failed",
		"ServerGetGameItemList_Succeeded",
		"ServerGetGameItemList_Failed",
		"ServerGetLastWeekRanking_Succeeded",
		"ServerGetLastWeekRanking_Failed",
		"ErrorAfterLoginFlow",
		"FinishAfterLoginFlow",
	};

	private GuiTrigger m_guiTrigger;
	/// <summary>
	/// m_isBoot and m_isReset are latched with the or-assign in ShowInner, so a BOOT or RESET
	/// request stays recorded until EndLoginFlows clears it; IsInReset reads both.
	/// </summary>
	private bool m_isBoot;
	private bool m_isReset;

	/// <summary>
	/// True until the first EndLoginFlows, and set again by Reset. While true, the server login is
	/// a fresh ServerLogin and RESUME requests are refused; later runs clear the platform login,
	/// re-login and block buttons.
	/// </summary>
	private bool m_isFirst = true;
	private bool m_isBusy;
	private bool m_isBackGround = false;
	/// <summary>
	/// When true, a player-state result leaves the current character unchanged; a fresh ServerLogin
	/// clears it.
	/// </summary>
	private bool m_isCharacterFix;

	/// <summary>
	/// Set by ErrorAfterLoginFlow and cleared by RESET or FinishAfterLoginFlow; it is reported with
	/// OnEndLoginFlow.
	/// </summary>
	private bool m_isInnerError;
	/// <summary>
	/// When true, OnFinish leaves the Login button block on.
	/// </summary>
	private bool m_isButtonBlockOnFinish;
	/// <summary>
	/// Counts SwitchServer calls. The failure handler switches only while this is zero, and nothing
	/// in this class lowers it, so an instance switches at most once.
	/// </summary>
	private int	 m_numSwitchServer;

	//--------------------------------------------------------
	public static bool IsBackGround
    {
		get 
        {
			return s_instance.m_isBackGround;
		}

		set 
        {
			s_instance.m_isBackGround = value;
		}
	}

	public static bool IsBusy
    {
		get  
        { 
            return s_instance.m_isBusy; 
        }
	}

	public static void Reset() 
    {
        if (s_instance) 
        { 
            s_instance.m_isFirst = true; 
        }
    }

    public static bool IsInReset()
    {
		bool retValue = s_instance.m_isBoot || s_instance.m_isReset;
		return retValue;
	}

	public static bool Show(Mode mode) 
    { 
        return s_instance.ShowInner(mode); 
    }

	public static void Hide() 
    { 
        s_instance.HideInner(); 
    }

    public static bool IsTransition() 
    {
        return s_instance.m_guiTrigger.Transition; 
    }

    public static bool IsIdling() 
    {
        return s_instance.m_guiTrigger.Idling; 
    }

	public static bool IsCharacterFix 
    {
		set 
        {
			s_instance.m_isCharacterFix = value;		
		}
	}

	public static IEnumerator CloseWindow() 
    {
        return s_instance.CloseWindowInner(); 
    }
	
	public static bool IsButtonBlockOnFinish 
    {
		set 
        {
			s_instance.m_isButtonBlockOnFinish = value;
		}
	}

    //-----------------

	void Start() 
    {
		s_instance = this;
		m_guiTrigger = GetComponent<GuiTrigger>();
		
		m_isBoot = false;
		m_isReset = false;
	}
	
	bool ShowInner(Mode mode)
	{
		if (!m_isBusy)
		{
			// Ignored while busy. RESUME is refused until a first login has finished, while BOOT,
			// RESET and TIMEOUT start whenever the component is idle.
			if (mode != Mode.RESUME || m_isFirst == false)
			{
				if (mode == Mode.RESET)
				{
					m_isInnerError = false;
					// MenuServerLoginAfter answers this by stopping its coroutines, so a new
					// after-login flow can start.
					EventDispatch.GenerateEvent("ResetAfterLoginFlow");
				}
				m_isBoot |= (mode == Mode.BOOT);
				m_isReset |= (mode == Mode.RESET);
				StartCoroutine(OnStart());
				return true;
			}
		}
		return false;
	}
	
	void HideInner()
	{
		if (m_isBusy)
		{
			StartCoroutine(OnFinish());
		}
	}

    IEnumerator OnStart()
    {
		if (m_isFirst == false)
        {
			// Only re-logins block buttons; the first login leaves them as they are.
			GuiTrigger.ButtonBlockOn(GuiTrigger.eButtonBlockMode.Login);
		}

		if (!m_isBackGround)
		{
			m_guiTrigger.Show(true);
		}

		yield return null;

        if (m_isFirst == false) 
        { 
            GuiTrigger.ButtonBlockOn(GuiTrigger.eButtonBlockMode.Login); 
        }

		m_isBusy = true;

		// With every service finished, no login is sent: the notice-close window opens in Finish
		// mode, and the run stays busy until Hide is called.
		if (ServerInterface.LoginState.IsAllServiceFinish)
		{
			MenuBootLoadText.Finish();
			GuiTrigger gtClose = MenuStack.Instance.GetPage(MenuStack.Type.NoticeClose);
			MenuNoticeCloseWindow.SetType(MenuNoticeCloseWindow.eType.Finish);
			gtClose.Show();
		}
		else
		{
			RegisterInterests();
			NoticeOnBeginLoginFlows();
			Login();
		}
	}

	IEnumerator OnFinish()
    {
		if (!m_guiTrigger.Idling)
		{
			m_guiTrigger.Hide(true);
		}
		
		yield return null;
		
		UnregisterInterests();

		m_isBusy = false;

		if (!m_isButtonBlockOnFinish)
		{
			GuiTrigger.ButtonBlockOff(GuiTrigger.eButtonBlockMode.Login);
		}
	}
	
	void RegisterInterests()
	{
		EventDispatch.RegisterInterest(m_interests, this);
	}
	
	void UnregisterInterests()
	{
		EventDispatch.UnregisterInterest(m_interests, this);
	}
	
	void Login()
	{
		if (m_isFirst == false)
		{
			// Later runs clear the platform login before testing it; the platform's answer returns
			// as SPLogin_Success or SPLogin_Fail.
			SocialPlatform.ClearLogin();
		}

		if (!SocialPlatform.IsLoggedIn)
		{
			SocialPlatform.Login();
		}
		else
		{
			ServerLogin();
		}
	}
	
	void ServerLogin()
	{
		// Both requests carry AltId then Id; only the first login resets m_isCharacterFix.
		if (m_isFirst == true) 
		{
			m_isCharacterFix = false;
			EventDispatch.GenerateEvent("ServerLogin", SocialPlatform.AltId, SocialPlatform.Id);
		} 
		else 
		{
			EventDispatch.GenerateEvent("ServerReLogin", SocialPlatform.AltId, SocialPlatform.Id);
		}
	}

	/// <summary>
	/// Points Belletra.Env at other servers and counts the switch, which limits retries in
	/// Event_ServerLogin_Failed.
	/// </summary>
	void SwitchServer(Belletra.Env.ActionServerType actionServer, Belletra.Env.FileServerType fileServer)
	{
		Belletra.Env.actionServerType = actionServer;
		Belletra.Env.fileServerType = fileServer;
		++m_numSwitchServer;
	}

	void NoticeOnBeginLoginFlows()
	{
		EventDispatch.GenerateEvent("OnBeginLoginFlow");
	}
	
	/// <summary>
	/// Hides first (HideInner acts only while busy), then reports success, whether the account
	/// changed, and the inner-error flag.
	/// </summary>
	void NoticeOnEndLoginFlows(bool isSuccess, bool isChange)
	{
		HideInner();
		EventDispatch.GenerateEvent("OnEndLoginFlow", isSuccess, isChange, m_isInnerError);
	}

	// SocialPlatform
	void Event_SPLogin_Success(bool isChange)
	{
        // A changed account ends the run as a success with the change flag, without a server
        // login.
        if (isChange == false) 
        { 
            ServerLogin(); 
        } 
        else 
        {
            NoticeOnEndLoginFlows(true, true);
        }
	}
	
	void Event_SPLogin_Fail()
	{
		NoticeOnEndLoginFlows(false, false);
	}

	// 認証結果が返ってきたら次の処理（マスターデータ取得）を呼び出す
	void Event_ServerLogin_Succeeded() 
	{
		EventDispatch.GenerateEvent("LoadRequiredData", MenuLoadRequiredData.emTarget.All, true, true);
	}
	
	void Event_ServerLogin_Failed(ServerInterface.StatusCode statusCode)
	{
		// Example: the first VersionForApplication switches both servers to APPLICATION, sets the
		// count to 1 and retries; a second one ends the run as failed.
		if (statusCode == ServerInterface.StatusCode.VersionForApplication  && m_numSwitchServer == 0)
		{
			//ApplicationUrl→FileUrl→ApplicationUrl→FileUrl…　無限ループと区別が付かないので1度まで
			SwitchServer(Belletra.Env.ActionServerType.APPLICATION, Belletra.Env.FileServerType.APPLICATION);
			ServerLogin();
		}
		else
		{
			Debug.Log(string.Format("Login failed with status {0}", statusCode));
			NoticeOnEndLoginFlows(false, false);	
		}
	}

	void Event_ServerReLogin_Succeeded()
	{
		// A re-login in LegendaryMission mode fetches player state again and continues the chain.
		// Otherwise it ends at once as a success, without loading data.
		if (GameState.GetMode() == GameState.Mode.LegendaryMission) 
		{
			EventDispatch.GenerateEvent("ServerRetrievePlayerState");
		} 
		else 
		{
			NoticeOnEndLoginFlows(true, false);
		}
	}

	void Event_ServerReLogin_Failed(ServerInterface.StatusCode statusCode)
	{
		Event_ServerLogin_Failed(statusCode);
	}

    void Event_OnFinishedLoadingRequiredData(bool isCompleted, MenuLoadRequiredData.emTarget target, int count, bool isForce, bool isBackground)
    {
        if (isCompleted)
        {
            if (ServerInterface.LoginState.IsServiceEnd)
            {
                // When the service has ended, the window is hidden without raising OnEndLoginFlow;
                // a refund notice is shown, and closing it opens the close window in Refund mode.
                HideInner();
                MenuBootLoadText.Finish();
                PopupScrollMessage popupMsg = PopupBase.Create<PopupScrollMessage>(DialogStack.Type.ScrollMessagePopup);
                string content = LanguageStrings.First.GetString("REFUND_NOTICE");
                popupMsg.SetMessageContent(content);
                popupMsg.TriggerOnHidden = () =>
                {
                    GuiTrigger gtClose = MenuStack.Instance.GetPage(MenuStack.Type.NoticeClose);
                    MenuNoticeCloseWindow.SetType(MenuNoticeCloseWindow.eType.Refund);
                    gtClose.Show();
                };
            }
            else
            {
                ClientDataVersionWatcher.Instance.BeginWatch();	// ここで通信が始まってしまうと、resetに失敗するので&login後に回す。
				PropertyStore.Load();
				// On boot or reset the after-login flow runs first; its FinishAfterLoginFlow event
				// resumes this chain.
				if (IsInReset())
				{
					EventDispatch.GenerateEvent("StartAfterLoginFlow");
				}
				else
				{
					EventDispatch.GenerateEvent("ServerRetrievePlayerState");
				}
            }
        }
        else
        {
            // An incomplete load is reported as OtherError, which never triggers a server switch,
            // so the run ends as failed.
            Event_ServerLogin_Failed(ServerInterface.StatusCode.OtherError);
        }
    }

	/// <summary>
	/// Hides the window and then waits frame by frame until it is idle; MenuServerLoginAfter yields
	/// on this before showing its popups.
	/// </summary>
	IEnumerator CloseWindowInner()
	{
		if (!m_guiTrigger.Idling)
		{
			m_guiTrigger.Hide(true);

			while (!m_guiTrigger.Idling)
			{
				yield return null;
			}
		}
	}

	void Event_ErrorAfterLoginFlow(ServerInterface.StatusCode statusCode)
	{
		// Marks the failure as coming from the after-login flow before ending the run, or
		// retrying, through the shared failure path.
		m_isInnerError = true;
		Event_ServerLogin_Failed(statusCode);
	}

	void Event_FinishAfterLoginFlow(bool isRequestLogin)
	{
		m_isInnerError = false;

		// A login is requested again after an account takeover; ServerLogin chooses a fresh login
		// or a re-login from m_isFirst.
		if (isRequestLogin)
        {
			ServerLogin();
		}
        else
        {
			// Reopens the window that the after-login popups closed through CloseWindow.
			if (!m_isBackGround)
			{
				m_guiTrigger.Show(true);
			}
			EventDispatch.GenerateEvent("ServerRetrievePlayerState");
		}
	}

	void Event_ServerRetrievePlayerState_Succeeded(ServerPlayerState playerState)
	{
		if (!m_isCharacterFix)
		{
			// Adopts the character chosen on the server unless a caller fixed the character first.
			CharacterManager.SetCurrentCharacterId(playerState.m_selectCharacterId);
			CharacterManager.Singleton.Load();
		}

		EventDispatch.GenerateEvent("ServerGetGameItemList");
	}
	
	void Event_ServerRetrievePlayerState_Failed(ServerInterface.StatusCode statusCode)
	{
		Event_ServerLogin_Failed(statusCode);
	}

	void Event_ServerGetGameItemList_Succeeded(List<ServerGameItemData> gameItemList)
	{
		// The ranking is fetched only when CheckBeforeRank says so; otherwise the run ends here.
		bool ret = ServerInterface.SettingState.CheckBeforeRank();
		if (ret)
		{
			EventDispatch.GenerateEvent("ServerGetLastWeekRanking");
		}
		else
		{
			EndLoginFlows();
		}
	}

	void Event_ServerGetGameItemList_Failed(ServerInterface.StatusCode statusCode)
	{
		Event_ServerLogin_Failed(statusCode);
	}

	void Event_ServerGetLastWeekRanking_Succeeded(int order, int point)
	{
		EndLoginFlows();
	}

	void Event_ServerGetLastWeekRanking_Failed(ServerInterface.StatusCode statusCode)
	{
		Event_ServerLogin_Failed(statusCode);
	}
	
	void EndLoginFlows()
	{
		// A boot run raises FinishBootLogin. A first run where MenuFirstStart has not started goes
		// to the landing page. Other runs only log.
		if (m_isBoot == true) 
		{
			EventDispatch.GenerateEvent("FinishBootLogin");
			m_isBoot = false;
		} 
        else if (m_isFirst == true && MenuFirstStart.IsStarted() == false) 
        {
            Debug.Log("MenuServerLogin:MoveToLandingPage");
			MenuStack.MoveToLandingPage();
        }
        else
        {
            Debug.Log("MenuServerLogin:not MoveToLandingPage");
        }

		m_isFirst = false;
		m_isReset = false;
		NoticeOnEndLoginFlows(true, false);
	}
}
