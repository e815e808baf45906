/*
 * Drives the multiplayer entry flow from the title menu through a chain of coroutines and server
 * events. Trigger_MultiPlay shows a waiting dialog and requests the end-of-session check. Its
 * success handler shows one popup per ranking result in turn, runs a login refresh if any reward
 * was given, and opens the social platform popup. That popup's callback stores the returned ids
 * and requests the session data; on success it sets multiplayer mode and opens the multiplayer
 * popup. SettingRunningStart then turns the session's rule into mission conditions and HUD setup
 * for a run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Belletra;

/// <summary>
/// マルチプレイ管理
/// </summary>
public class MultiplayManager : MonoBehaviour {
	static MultiplayManager s_instance = null;
	public static MultiplayManager Instance {
		get { return s_instance; }
	}

	/// <summary>
	/// Registered in Start; each name is handled by the matching Event_ method.
	/// </summary>
	static string[] s_eventList = {
		"ServerChkHirobaEnd_Succeeded",
		"ServerGetHirobaData_Succeeded",
		"ServerGetHirobaData_Failed",
	};

	List<ServerMultiPlayRankingIncentive> m_incentiveList;

	void RegisterInterest() {
		EventDispatch.RegisterInterest(s_eventList, this);
	}

	void Start() {
		s_instance = this;
		RegisterInterest();
	}

	/// <summary>
	/// Shows the server waiting dialog and yields until its transition ends, which takes at least
	/// one frame.
	/// </summary>
	IEnumerator OpenWaitDialog() {
		DialogContent_ServerInfo.Display(DialogContent_ServerInfo.Type.WaitingForServer);
		GuiTrigger gtWaiting = DialogStack.GetDialogTrigger(DialogStack.Type.ServerInfo);
		do {
			yield return null;
		} while(gtWaiting.Transition);
	}

	/// <summary>
	/// Hides the waiting dialog if it is visible and waits until it is idle, so the next popup does
	/// not stack on top of it.
	/// </summary>
	IEnumerator HideWaitDialog() {
		GuiTrigger gtWaiting = DialogStack.GetDialogTrigger(DialogStack.Type.ServerInfo);
		if(gtWaiting.Visible) {
			DialogStack.HideDialog();
		}
		while(!gtWaiting.Idling) {
			yield return null;
		}
	}

	/// <summary>
	/// タイトルからマルチを開く
	/// </summary>
	void Trigger_MultiPlay() {
		StartCoroutine(StartFlow());
	}
	IEnumerator StartFlow() {
		yield return StartCoroutine(OpenWaitDialog());
		EventDispatch.GenerateEvent("ServerChkHirobaEnd");
	}

	void Event_ServerChkHirobaEnd_Succeeded(List<ServerMultiPlayRankingIncentive> incentiveList) {
		m_incentiveList = incentiveList;
		StartCoroutine(IncentiveFlow());
	}

	int m_hirobaId;
	int m_noahPartyId;
	public int HirobaId { get { return m_hirobaId; } }

	/// <summary>
	/// Shows results one at a time and waits for each popup to be hidden before the next. An entry
	/// with a positive item id and count gets a ranking popup, in time format for time-attack and
	/// speed-level rules; any other entry gets a message using the daily or normal text.
	/// </summary>
	IEnumerator IncentiveFlow() {
		bool isGetItem = false;
		for(int i=0; i<m_incentiveList.Count; i++) {
			yield return StartCoroutine(HideWaitDialog());
			ServerMultiPlayRankingIncentive inc = m_incentiveList[i];
			bool isOpen = true;
			if(inc.itemId > 0 && inc.numItem > 0) {
				isGetItem = true;
				PopupRanking popup = PopupBase.Create<PopupRanking>(DialogStack.Type.RankingPopup);
				if(inc.ruleId == Constants.Multiplay.TYPE_TIME_ATTACK || inc.ruleId == Constants.Multiplay.TYPE_SPEED_LEVEL ) {	// inditor:time エンドレス：SpeedLvもタイム目標扱い
					popup.SetContentTime( inc.name, inc.grade, inc.score, inc.itemId, inc.numItem );
				} else {
					popup.SetContent( inc.name, inc.grade, inc.score, inc.itemId, inc.numItem );
				}
				popup.TriggerOnHidden = delegate() {
					isOpen = false;
				};
			} else {
				PopupMessage popupMessage = PopupBase.Create<PopupMessage>(DialogStack.Type.MessagePopup);
				string message;
				if(!inc.IsDailyHiroba) {
					message = String.Format(LanguageStrings.First.GetString("MULTIPLAY_END"), inc.grade);
				} else {		// デイリーのみで入る
					message = String.Format(LanguageStrings.First.GetString("MULTIPLAY_END2"), inc.grade);
				}
				popupMessage.SetOkContent(message, inc.name);
				popupMessage.TriggerOnHidden = delegate() {
					isOpen = false;
				};
			}
			while(isOpen) {
				yield return null;
			}
		}
		// When any reward was shown, a resume login runs and is awaited before the platform popup
		// opens.
		if(isGetItem) {
			MenuServerLogin.Show(MenuServerLogin.Mode.RESUME);
			do {
				yield return null;
			} while(!MenuServerLogin.IsIdling());
		}
		yield return StartCoroutine(HideWaitDialog());
		SocialPlatform.OpenPopup(HirobaCallback);
	}

	/// <summary>
	/// Ids missing from the result stay 0. A present value that is not an integer string makes
	/// Int32.Parse throw.
	/// </summary>
	void HirobaCallback(Hashtable hashtable) {
		m_hirobaId = m_noahPartyId = 0;
		
		if (hashtable.Contains("hiroba_id")) {
			m_hirobaId = Int32.Parse((string)hashtable["hiroba_id"]);
		}
		if (hashtable.Contains("noahparty_id")) {
			m_noahPartyId = Int32.Parse((string)hashtable["noahparty_id"]);
		}

		// Keeps buttons blocked when the login finishes. GetHirobaDataFlow unblocks them once the
		// waiting dialog is open.
		MenuServerLogin.IsButtonBlockOnFinish = true;
		StartCoroutine(GetHirobaDataFlow());
	}

	IEnumerator GetHirobaDataFlow() {
		yield return null;	// ServerChkHirobaEndがSucceededになる前のMenuServerLoginの終了待機をロック解除後に加える
		while(!MenuServerLogin.IsIdling()) {
			yield return null;
		}
		yield return StartCoroutine(OpenWaitDialog());
		MenuServerLogin.IsButtonBlockOnFinish = false;
		GuiTrigger.ButtonBlockOff(GuiTrigger.eButtonBlockMode.Login);
		EventDispatch.GenerateEvent("ServerGetHirobaData", m_hirobaId, m_noahPartyId);
	}

	void Event_ServerGetHirobaData_Succeeded( ServerHirobaData hirobaData ) {
		StartCoroutine(StartPopupFlow(hirobaData));
	}

	IEnumerator StartPopupFlow(ServerHirobaData hirobaData) {
		yield return StartCoroutine(HideWaitDialog());
		GameState.SetGameMode( GameState.GameMode.Multiplay );
		PopupMultiplay popup = PopupBase.Create<PopupMultiplay>(DialogStack.Type.Multiplay);
		popup.SetContent( hirobaData );
	}

	/// <summary>
	/// Hides a visible waiting dialog in every case, but shows an error message only for the
	/// GetHirobaDataFailed status.
	/// </summary>
	void Event_ServerGetHirobaData_Failed( ServerInterface.StatusCode statusCode ) {
		GuiTrigger gtWaiting = DialogStack.GetDialogTrigger(DialogStack.Type.ServerInfo);
		if(gtWaiting.Visible) {
			DialogStack.HideDialog();
		}
		if(statusCode == ServerInterface.StatusCode.GetHirobaDataFailed) {
			PopupMessage popup = PopupBase.Create<PopupMessage>(DialogStack.Type.MessagePopup);
			popup.SetOkContent(LanguageStrings.First.GetString("MULTIPLAY_ERROR_GET_DATA"));
		}
	}

    /// <summary>
    /// A positive limited distance for the rule becomes a distance goal; otherwise the speed-level
    /// rule becomes an Over condition on SpeedLv. Either branch replaces existing conditions and
    /// starts the mission. Time-attack and speed-level rules switch the timer to count up.
    /// </summary>
    public void SettingRunningStart(){
    	ServerHirobaData hirobaData = ServerInterface.HirobaData;
        // 距離制限はミッション扱い
        float distance = Belletra.Constants.Multiplay.GetLimitedDistance(hirobaData.ruleId);
        if (distance > 0f){
            MissionManager.Instance.AllClear();
            MissionManager.Instance.SetGoal( MissionManager.emType.Distance, (int)distance );
            MissionManager.Instance.StartMission();
        }
		// スピードレベルはミッション扱い
		else if( hirobaData.ruleId == Constants.Multiplay.TYPE_SPEED_LEVEL ) {
			MissionManager.Instance.AllClear();
			MissionManager.Instance.SetMission(MissionManager.emType.SpeedLv, Constants.Multiplay.TARGET_SPEED_LEVEL, MissionManager.emLimit.Over);
			MissionManager.Instance.StartMission();
		}
        // 特殊HUD
        switch( hirobaData.ruleId ) {
        case Constants.Multiplay.TYPE_SCORE_ATTACK_LIMITED:
			break;
        case Constants.Multiplay.TYPE_ENEMY_ATTACK_LIMITED:	// 特殊カウンター
			EventDispatch.GenerateEvent("OnInitOtherCountHUD", 0, OtherCountHUD.emType.Enemy);
			break;
        case Constants.Multiplay.TYPE_LONG_RUN:
			break;
        case Constants.Multiplay.TYPE_SCORE_ATTACK:	// 表示なし
			break;
        case Constants.Multiplay.TYPE_TIME_ATTACK:	    // タイムカウント
		case Constants.Multiplay.TYPE_SPEED_LEVEL:			// タイムカウント＆スピードレベル
			MissionManager.Instance.IsTimeCountUp = true;
            break;
        }
    }

    /// <summary>
    /// Speed-level rules also count as time attack, which matches the count-up timer set in
    /// SettingRunningStart.
    /// </summary>
    public bool IsTimeAttack {
        get { return ServerInterface.HirobaData.ruleId == Constants.Multiplay.TYPE_TIME_ATTACK || ServerInterface.HirobaData.ruleId == Constants.Multiplay.TYPE_SPEED_LEVEL; }
    }

	/// <summary>
	/// スピードレベル目標か
	/// </summary>
	public bool IsSpeedLvAttack {
		get { return (ServerInterface.HirobaData.ruleId == Constants.Multiplay.TYPE_SPEED_LEVEL && GameState.GetGameMode() == GameState.GameMode.Multiplay); }
	}



}
