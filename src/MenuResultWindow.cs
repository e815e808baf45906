/*
 * Shows the end-of-run result screen. On enable it pauses game time and posts the run's results to
 * the server through EventDispatch. It then fills m_setCounter with the final values for the
 * current mode, and Update counts the on-screen numbers up from zero over m_scoreCountTime. The
 * server's answer arrives through the Event_ handlers, which set m_resultPosted and store rewards,
 * unlocks and titles; counting only finishes once that flag is set. A completed mission then plays
 * its star animation before UpdatePopup, which shows each queued popup in turn and finally reveals
 * the buttons. The OK path clears m_isInFlow, so OnDisable resumes time, unregisters the events
 * and requests the reset back to the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Belletra;

public class MenuResultWindow : MenuBase<MenuResultWindow>
{
	//==========================================================================
	//
	//		Types
	//
	//==========================================================================
	enum emCounter
	{
		/// <summary>
		/// Each value is also an index into m_setCounter and m_scoreCounter. Best holds the stored
		/// best for whichever counter m_bestScoreType names, and None marks that no counter feeds
		/// Best.
		/// </summary>
		Distance,
		Time,
		Speed,
		Pearl,
		Enemy,
		Ring,
		RingBonus,
		Score,
		Best,
		None,
	}
	
	enum emButton
	{
		/// <summary>
		/// Chooses which entry of m_buttonObject SetButtonVisible shows: TwoButtons shows index 0,
		/// ThreeButtons shows index 1.
		/// </summary>
		TwoButtons,
		ThreeButtons,
	}
	
	//==========================================================================
	//
	//		Constants
	//
	//==========================================================================
	private const float STAR_ANIM_WAIT = 0.5f;
	/// <summary>
	/// Seconds of count-up per audio tick; Update divides m_scoreCountTime by it, so a 1.0 second
	/// count plays the counting clip up to 10 times.
	/// </summary>
	private const float m_countingAudioTickRate = 0.1f;
	
	//==========================================================================
	//
	//		Variables
	//
	//==========================================================================
	public static readonly int COUNTER_NUM = Utils.GetEnumCount<emCounter>() - 1;
	
	/// <summary>
	/// One display per counter, indexed by emCounter; the length is one less than what
	/// Utils.GetEnumCount reports, so None has no slot.
	/// </summary>
	[SerializeField] private MenuResultScore[] m_scoreCounter = new MenuResultScore[COUNTER_NUM];
	/// <summary>
	/// Index 0 is the two-button row and index 1 the three-button row.
	/// </summary>
	[SerializeField] private GameObject[] m_buttonObject;
	[SerializeField] private UILabel m_titleText;
	[SerializeField] UISysFontSetting m_titleTextSys;
	[SerializeField] private float m_scoreCountTime = 1.0f;
	[SerializeField] MenuButtonChange m_retryButton;
	[SerializeField] GameObject m_skipButton;
	
	[SerializeField] MenuMissionStatus m_missionStatus;
	[SerializeField] MenuEventStatus m_eventStatus;
	[SerializeField] GameObject m_eventRankingButton;
	[SerializeField] MenuMultiplayStatus m_multiStatus;
	
	[SerializeField] GameObject m_bestScoreObj;
	/// <summary>
	/// Names the counter whose run value can beat the stored best, or None when no best applies;
	/// SetMission sets it to Score and SetEvent sets it for BEST-type events.
	/// </summary>
	emCounter m_bestScoreType;
	/// <summary>
	/// When true, Update lets the Best display rise with the counted value once that value passes
	/// the stored best.
	/// </summary>
	bool m_isUpdateBestScore;
	
	/// <summary>
	/// Maps linear progress 0..1 to displayed progress. Update clamps the output to 1, so a curve
	/// that overshoots never shows more than the final value.
	/// </summary>
	[SerializeField] AnimationCurve m_scoreCountCurve;
	/// <summary>
	/// Curve output from the previous frame, compared with the current output to decide when a
	/// counting tick plays.
	/// </summary>
	float m_previousScoreFraction = 0;
	[SerializeField] AudioClip m_audioCountingScore;
	[SerializeField] AudioClip m_audioDecisionScore;
	[SerializeField] AudioClip m_audioStarGet;
	
	/// <summary>
	/// Final value of each counter. Update shows a fraction of these while counting and the exact
	/// values at the end; the Best slot holds the stored best and can be raised to the new value.
	/// </summary>
	private int[] m_setCounter = new int[COUNTER_NUM];
	
	/// <summary>
	/// Bit mask of stars earned this run, bit i for star i; UpdateStar compares it with the
	/// server's clearGrade.
	/// </summary>
	int m_missionStar;
	int m_missionReleaseCharacterId;
	/// <summary>
	/// The next mission id from the server answer; used by the next button and, when m_isNext is
	/// set, by Event_OnRetryActivation.
	/// </summary>
	int m_missionNextId;
	List<ServerMissionIncentiveData> m_missionIncentiveList;
	List<int> m_eventTitleList;
	ServerItemState m_multiplayJoinIncentive;
	ServerHirobaData m_multiplayHirobaData;
	/// <summary>
	/// Reset to TwoButtons on each setup and switched to ThreeButtons only when the mission result
	/// names a next mission.
	/// </summary>
	emButton m_buttonType;
	
	/// <summary>
	/// Shared buffer for formatted text; every use sets Length to 0 first.
	/// </summary>
	StringBuilder m_stringWork = new StringBuilder(128);
	
	/// <summary>
	/// Events this window listens to while shown; the names pair with the Event_ handlers below.
	/// </summary>
	static string[] s_registerEvent = new string[]
	{
		"ServerMissionPostResult_Succeeded",
		"ServerMissionPostResult_Failed",
		"ServerEventPostResult_Succeeded",
		"ServerEventPostResult_Failed",
		"ServerPostMultiResults_Succeeded",
		"ServerPostMultiResults_Failed",
		"ServerSetTutorialComplete_Succeeded",
		"ServerSetTutorialComplete_Failed",
		"OnRetryActivation",
		"ResetGameState",
	};
	
	/// <summary>
	/// Set by the server answer handlers. Until it is true, Update does not run its finishing step
	/// and skip is ignored.
	/// </summary>
	bool m_resultPosted;
	/// <summary>
	/// Set once OK is handled, so every button handler that checks it does nothing afterwards.
	/// </summary>
	bool m_isBlockButton;
	/// <summary>
	/// Cuts the star waits and sounds; UpdatePopup sets it to true when it starts.
	/// </summary>
	bool m_isSkip;
	/// <summary>
	/// Records whether the mission popup came from the next button, so Event_OnRetryActivation
	/// starts the next mission instead of repeating this one.
	/// </summary>
	bool m_isNext;
	/// <summary>
	/// True from setup until OK or a game-state reset. While it is true, OnEnable and OnDisable
	/// skip their setup and teardown, so the window can be hidden and shown again without posting
	/// the results a second time.
	/// </summary>
	bool m_isInFlow;
	/// <summary>
	/// Elapsed count-up time. It is set to 9999 after counting ends, so the finishing step in
	/// Update runs only once.
	/// </summary>
	float m_currentCountTime = 1.0f;
	/// <summary>
	/// Set when the multiplay post fails with AlreadyHirobaEnd; UpdatePopup then shows the end
	/// message first.
	/// </summary>
	bool m_isHirobaEnd;
	/// <summary>
	/// Raised while waiting for the server to confirm a tutorial tip; either tutorial-complete
	/// handler clears it.
	/// </summary>
	bool m_isTutorialSend;
	
	//==========================================================================
	//		* OnEnable
	//--------------------------------------------------------------------------
	private void OnEnable()
	{
		// Outside multiplay the system-font title stays off; SetMultiPlay turns it on.
		if (GameState.GetGameMode() != GameState.GameMode.Multiplay) {
			m_titleTextSys.enabled = false;
		}
		
		// Setup runs only when a new result flow starts, not when the window is re-enabled in the
		// middle of a flow.
		if (!m_isInFlow) {
			// Stops game time while the results show. The count-up reads IndependantTimeDelta, so
			// it still advances.
			TimeScaler.GamePauseScale = 0.0f;
			EventDispatch.RegisterInterest(s_registerEvent, this);
			
			m_buttonType = emButton.TwoButtons;
			SetButtonVisible( false );
			
			// PostResults clears the previous answer's fields and sends the request. The answer
			// arrives later through the Event_ handlers, and the count-up can begin before it
			// does.
			PostResults();
			
			// Selects variant 0 of the retry button; Event_ServerPostMultiResults_Failed selects
			// variant 1 for an ended hiroba.
			m_retryButton.UseOnly(0);
			// SetScore must run before the mode setup below, because that setup overwrites some
			// counters and highlights the ones that matter.
			SetScore();
			
			m_missionStatus.gameObject.SetActive( false );
			m_eventStatus.gameObject.SetActive( false );
			m_eventRankingButton.SetActive( false );
			m_multiStatus.gameObject.SetActive( false );
			
			// Every status panel is hidden above and only the current mode's panel is shown here.
			// Any mode other than mission or event is handled as multiplay.
			if (GameState.GetGameMode() == GameState.GameMode.Mission) {
				m_missionStatus.gameObject.SetActive( true );
				SetMission();
			} else if (GameState.GetGameMode() == GameState.GameMode.Event) {
				m_eventStatus.gameObject.SetActive( true );
				m_eventRankingButton.SetActive( true );
				SetEvent();
			} else {
				m_multiStatus.gameObject.SetActive( true );
				SetMultiPlay();
			}
			
			// Restarts the count-up from zero; Update drives it from here on.
			m_currentCountTime = 0.0f;
			m_previousScoreFraction = 0.0f;
			m_isBlockButton = false;
			m_isSkip = false;
			m_skipButton.SetActive(true);
			// Keeps additional GUI buttons blocked until UpdatePopup has closed every popup.
			GuiTrigger.ButtonsBlockedAdditional(true);
			m_isInFlow = true;
		}
	}
	
	//==========================================================================
	//		* OnDisable
	//--------------------------------------------------------------------------
	private void OnDisable()
	{
		// Teardown runs only after OK or a game-state reset has cleared m_isInFlow.
		if (!m_isInFlow) {
			TimeScaler.GamePauseScale = 1.0f;
			EventDispatch.UnregisterInterest(s_registerEvent, this);
			
			// When a communication error is waiting for a reset, the game reset event is raised
			// instead of a plain return to the menu.
			if (CommunicationErrorWatcher.Instance.IsWaitReset) {
				EventDispatch.GenerateEvent("RequestGameReset");
			} else {
				GameState.RequestReset(GameState.Mode.Menu);
			}
		}
	}
	
	//==========================================================================
	//		* Update
	//--------------------------------------------------------------------------
	private void Update()
	{
		// Nothing advances while a GUI transition is running.
		if (GuiTrigger.Transition) {
			return;
		}
		
		// Count-up phase. The time is clamped to m_scoreCountTime, which lets the exact equality
		// check in the finishing step succeed.
		if (m_currentCountTime < m_scoreCountTime) {
			m_currentCountTime += IndependantTimeDelta.Delta;
			m_currentCountTime = Mathf.Min(m_currentCountTime, m_scoreCountTime);
			float scoreFraction = Mathf.Min(m_currentCountTime / m_scoreCountTime, 1.0f);
			scoreFraction = m_scoreCountCurve.Evaluate(scoreFraction);
			scoreFraction = Mathf.Min(scoreFraction, 1.0f);
			
			// Plays the counting clip when the displayed fraction crosses a tick boundary. With
			// m_scoreCountTime 1.0 there are 10 ticks, so moving from 0.18 to 0.23 crosses from
			// tick 1 to tick 2 and plays once. Several crossings in one frame still play only
			// once.
			float tickCount = m_scoreCountTime / m_countingAudioTickRate;
			if (Mathf.Floor(scoreFraction * tickCount) != Mathf.Floor(m_previousScoreFraction * tickCount)) {
				Audio.PlayClip(m_audioCountingScore);
			}
			
			m_previousScoreFraction = scoreFraction;
			
			// Best is left out here and handled separately below. For example, a final score of
			// 5000 at fraction 0.4 shows 2000.
			for (int i = 0; i < (int)emCounter.Best; ++i) {
				int number = (int)(m_setCounter[i] * scoreFraction);
				m_scoreCounter[i].SetNumber(number);
			}
			
			// The Best display moves only once the counted value passes the stored best. With a
			// stored best of 3000 and the score counting at 3200, Best shows 3200.
			if (m_bestScoreObj.activeSelf & m_isUpdateBestScore) {
				int number = (int)(m_setCounter[(int)m_bestScoreType] * scoreFraction);
				if ( number > m_setCounter[(int)emCounter.Best] ) {
					m_scoreCounter[(int)emCounter.Best].SetNumber( number );
				}
			}
		}
		
		// Finishing step, reached once counting is complete and the server has answered. Until
		// m_resultPosted is set, this check is repeated every frame.
		if (m_currentCountTime == m_scoreCountTime & m_resultPosted) {
			// Pushes the time past m_scoreCountTime so neither this block nor the count-up runs
			// again.
			m_currentCountTime = 9999f;
			
			// Raises the stored Best to the new value if it was beaten, so the final numbers below
			// include the new best.
			if (m_bestScoreObj.activeSelf & m_isUpdateBestScore) {
				int number = m_setCounter[(int)m_bestScoreType];
				if (m_setCounter[(int)emCounter.Best] < number) { m_setCounter[(int)emCounter.Best] = number; }
			}
			
			for (int i = 0; i < m_scoreCounter.Length; ++i) {
				m_scoreCounter[i].SetNumber(m_setCounter[i]);
			}
			
			// A completed mission plays the star animation first, and that coroutine starts
			// UpdatePopup itself.
			if (MissionManager.Instance.IsComplete & GameState.GetGameMode() == GameState.GameMode.Mission) {
				StartCoroutine( UpdateStar() );
			} else {
				StartCoroutine(UpdatePopup());
			}
		}
		
	}
	
	//==========================================================================
	//		* UpdateStar
	//--------------------------------------------------------------------------
	private IEnumerator UpdateStar()
	{
		// clearGrade holds the stars earned before this run, one bit per star in the same layout
		// as m_missionStar.
		int prev = MissionManager.Instance.ServerData.clearGrade;
		
		// Only stars that are new this run animate: prev 0b001 with m_missionStar 0b011 animates
		// star 1 only. The 0.5 second wait follows each of the three stars, new or not, unless
		// skip has been pressed.
		for (int i = 0; i < 3; ++i) {
			bool isAlready = Utils.IsBitOn( prev, (1 << i) );
			bool isGet = Utils.IsBitOn( m_missionStar, (1 << i) );
			if (isGet & !isAlready ) {
				if (!m_isSkip) {
					Audio.PlayClip(m_audioStarGet, false);
				}
				m_missionStatus.StartStarAnimation( i );
			}
			if (!m_isSkip) {
				yield return StartCoroutine( IndependantTimeDelta.WaitForSeconds(STAR_ANIM_WAIT) );
			}
		}
		
		StartCoroutine( UpdatePopup() );
	}
	
	//==========================================================================
	//		* UpdatePopup
	//--------------------------------------------------------------------------
	private IEnumerator UpdatePopup()
	{
		// Skipping is no longer offered once the popups begin.
		m_isSkip = true;
		m_skipButton.SetActive(false);
		
		// 広場終了ポップアップ
		if ( m_isHirobaEnd ) {
			// Each popup below follows the same pattern: TriggerOnHidden clears a local flag, and
			// the coroutine waits one frame at a time until that happens. This makes the popups
			// appear strictly one after another.
			bool isOpen = true;
			PopupMessage popup = PopupBase.Create<PopupMessage>( DialogStack.Type.MessagePopup );
			popup.SetOkContent( LanguageStrings.First.GetString("MULTIPLAY_ERROR_ALREADY_END_RESULT") );
			popup.TriggerOnHidden = () => { isOpen = false; };
			while (isOpen) { yield return null; }
		}
		
		// キャラクター解放ポップアップ
		if (m_missionReleaseCharacterId > 0) {
			bool isOpen = true;
			PopupReward popup = PopupBase.Create<PopupReward>( DialogStack.Type.RewardPopup );
			popup.VisibleBackButton = false;
			// Builds the playable-character thumbnail id from the released character's index.
			int charaIndex = Constants.GetIdIndex( m_missionReleaseCharacterId );
			int thumbId = Constants.MakeId( (int)Constants.ItemType.PlayableCharacter, charaIndex );
			popup.SetContent( thumbId, LanguageStrings.First.GetString("RESULT_UNLOCK_CHARA") );
			popup.TriggerOnHidden = () => { isOpen = false; };
			while (isOpen) { yield return null; }
		}
		
		// イベントタイトル取得ポップアップ
		if (m_eventTitleList != null) {
			for (int i = 0; i < m_eventTitleList.Count; i++) {
				bool isOpen = true;
				PopupReward popup = PopupBase.Create<PopupReward>( DialogStack.Type.RewardPopup );
				popup.VisibleBackButton = false;
				m_stringWork.Length = 0;
				// Builds the text key from the title id padded to three digits, so id 7 gives
				// TITLE_NAME_007.
				m_stringWork.AppendFormat("TITLE_NAME_{0:000}", m_eventTitleList[i]);
				popup.SetTitle( LanguageStrings.First.GetString(m_stringWork.ToString()) );
				popup.SetText( LanguageStrings.First.GetString("RESULT_UNLOCK_TITLE") );
				popup.TriggerOnHidden = () => { isOpen = false; };
				while (isOpen) { yield return null; }
			}
		}
		
		// ミッションインセンティブ報酬
		if (m_missionIncentiveList != null) {
		
			// Separate buffer for the mission terms, because m_stringWork holds the message being
			// built around them.
			StringBuilder stringWork = new StringBuilder(128);
			
			for (int i = 0; i < m_missionIncentiveList.Count; ++i) {
				ServerMissionIncentiveData incentive = m_missionIncentiveList[i];
				bool isItem = false;
				bool isOpen = true;
				
				// 報酬ポップアップ
				PopupReward popup = PopupBase.Create<PopupReward>( DialogStack.Type.RewardPopup );
				popup.VisibleBackButton = false;
				m_stringWork.Length = 0;
				// Grades 1 to 3 are mission star rewards. The success handler pushes the grade-0
				// mission item to 999, so it lands in this item branch after sorting.
				if (incentive.m_grade <= 3) {
					// The terms for this grade go into stringWork and are inserted into the reward
					// message together with the reward count.
					MenuMissionStatus.GetMissionTermsText( ref stringWork, MissionManager.Instance.Number, incentive.m_grade );
					m_stringWork.AppendFormat( LanguageStrings.First.GetString("DIALOG_GET_REWARD_MISSION"), stringWork.ToString(), incentive.m_num );
				} else {
					m_stringWork.AppendFormat( LanguageStrings.First.GetString("DIALOG_GET_REWARD_MISSION_ITEM"), DataMediator.GetNameById(incentive.m_itemId) );
					isItem = true;
				}
				popup.SetContent( incentive.m_itemId, m_stringWork.ToString() );
				popup.TriggerOnHidden = () => { isOpen = false; };
				while (isOpen) { yield return null; }
				
				// ミッションアイテムポップアップでミッションアイテムのチュートリアル進行
				if (isItem) {
					// After a mission item reward, the mission item tutorial tip may appear before
					// the next reward.
					yield return StartCoroutine(UpdateTutorialPopup( Constants.Tutorial.emId.MissionItem ));
				}
			}
		}
		
		// 広場参加景品ポップアップ
		if (m_multiplayJoinIncentive != null) {
			bool isOpen = true;
			PopupRanking popupRanking = PopupBase.Create<PopupRanking>( DialogStack.Type.RankingPopup );
			// Time-based rules report the running time in milliseconds, so 83.456 seconds gives
			// 83456. Other rules report the counter they rank by, or 0 for a rule not listed
			// below.
			if (m_multiplayHirobaData.ruleId == Constants.Multiplay.TYPE_TIME_ATTACK || m_multiplayHirobaData.ruleId == Constants.Multiplay.TYPE_SPEED_LEVEL) {
				int time = (int)(ScoreTracker.SonicRunningTime * 1000);
				popupRanking.SetContentJoinTime(
					m_multiplayHirobaData.name,
					time,
					m_multiplayJoinIncentive.m_itemId,
					m_multiplayJoinIncentive.m_num
				);
			} else {
				int score = 0;
				if (m_multiplayHirobaData.ruleId == Constants.Multiplay.TYPE_SCORE_ATTACK_LIMITED || m_multiplayHirobaData.ruleId == Constants.Multiplay.TYPE_SCORE_ATTACK) {
					score = m_setCounter[(int)emCounter.Score];
				} else if (m_multiplayHirobaData.ruleId == Constants.Multiplay.TYPE_ENEMY_ATTACK_LIMITED) {
					score = m_setCounter[(int)emCounter.Enemy];
				} else if (m_multiplayHirobaData.ruleId == Constants.Multiplay.TYPE_LONG_RUN) {
					score = m_setCounter[(int)emCounter.Distance];
				}
				popupRanking.SetContentJoin(
					m_multiplayHirobaData.name,
					score,
					m_multiplayJoinIncentive.m_itemId,
					m_multiplayJoinIncentive.m_num
				);
			}
			popupRanking.TriggerOnHidden = () => { isOpen = false; };
			while (isOpen) { yield return null; }
		}
		
		// ミッションリザルトTips
		if (GameState.GetGameMode() == GameState.GameMode.Mission) {
			yield return StartCoroutine(UpdateTutorialPopup( Constants.Tutorial.emId.MissionResult ));
		}
		
		// The GUI buttons are unblocked and the result buttons shown only after every popup has
		// closed.
		GuiTrigger.ButtonsBlockedAdditional(false);
		SetButtonVisible( true );
	}
	
	//==========================================================================
	//		* UpdateTutorialPopup
	//--------------------------------------------------------------------------
	private IEnumerator UpdateTutorialPopup( Constants.Tutorial.emId tutorialId )
	{
		// Each tutorial tip shows only once. After it closes, the coroutine waits until the server
		// answers the completion: Event_ServerSetTutorialComplete_Succeeded or _Failed clears
		// m_isTutorialSend.
		if (!MenuTutorialSystem.Instance.IsDone(tutorialId)) {
			bool isOpen = true;
			string label = MenuTutorialSystem.MessageTextIdDic[(int)tutorialId];
			string message = LanguageStrings.First.GetString(label);
			PopupMessage popup = PopupBase.Create<PopupMessage>( DialogStack.Type.MessagePopup );
			popup.SetOkContent( message );
			popup.TriggerOnHidden = () => { isOpen = false; };
			while (isOpen) { yield return null; }
			
			m_isTutorialSend = true;
			MenuTutorialSystem.Instance.UpdateComplete(tutorialId);
			// There is no timeout here. If no answer ever arrives, the sequence stops at this
			// point and the buttons stay hidden.
			while (m_isTutorialSend) { yield return null; }
		}
	}
	
	//==========================================================================
	//		* PostResults
	//--------------------------------------------------------------------------
	private void PostResults()
	{
		// Clears the previous run's answer so its rewards and popups cannot show before the new
		// answer arrives.
		m_resultPosted = false;
		m_isHirobaEnd = false;
		m_missionReleaseCharacterId = 0;
		m_missionIncentiveList = null;
		m_eventTitleList = null;
		m_multiplayJoinIncentive = null;
		m_multiplayHirobaData = null;
		
		switch (GameState.GetGameMode()) {
		case GameState.GameMode.Mission:
			// Mission results send the mission's own score and distance counts rather than the
			// tracker values.
			m_missionStar = MissionManager.Instance.GetStarCount();
			
			MissionManager.Content[] contents = MissionManager.Instance.Contents;
			EventDispatch.GenerateEvent(
				"ServerMissionPostResult",
				(long)contents[(int)MissionManager.emType.Score].Current,
				(long)contents[(int)MissionManager.emType.Distance].Current,
				(long)RingStorage.RunFinalHeldRings,
				0,
				false,
				m_missionStar
			);
			break;
		case GameState.GameMode.Event:
			// The running time is sent in whole seconds here; the cast to long drops the fraction.
			EventDispatch.GenerateEvent(
				"ServerEventPostResult",
				ScoreTracker.CurrentScore,
				(long)ScoreTracker.SonicDistanceTravelled,
				(long)ScoreTracker.SonicRunningTime,
				(long)RingStorage.AllPickupRing,
				(long)PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.EnemyDestroyed],
				(long)ScoreTracker.PearlCount,
				false
			);
			break;
		case GameState.GameMode.Multiplay:
		default:
			// Also covers any unlisted mode. Time is sent in milliseconds here, and the flag
			// argument is true only for a time-attack hiroba whose mission was not completed.
			EventDispatch.GenerateEvent(
				"ServerPostMultiResults",
				ScoreTracker.CurrentScore,
				(long)PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.EnemyDestroyed],
				(long)(ScoreTracker.SonicRunningTime * 1000),
				(long)ScoreTracker.SonicDistanceTravelled,
				(long)RingStorage.RunFinalHeldRings,
				(long)ScoreTracker.PearlCount,
				MultiplayManager.Instance.IsTimeAttack ? !MissionManager.Instance.IsComplete : false,
				MultiplayManager.Instance.HirobaId
			);
			break;
		};
	}
	
	//==========================================================================
	//		* Event_ServerMissionPostResult_Succeeded
	//--------------------------------------------------------------------------
	private void Event_ServerMissionPostResult_Succeeded( ServerPlayerState playerState, int releaseCharacterId, int bestScore, List<ServerMissionIncentiveData> incentiveList, int nextMissionId )
	{
		m_missionReleaseCharacterId = releaseCharacterId;
		// The list from the answer is stored as given and changed in place below.
		m_missionIncentiveList = incentiveList;
		
		// The grade-0 mission item is set to grade 999. Sorting by grade then puts star rewards
		// first, in order, and the mission item last.
		if (m_missionIncentiveList.Count > 0) {
			for (int i = 0; i < m_missionIncentiveList.Count; ++i) {
				ServerMissionIncentiveData incentive = m_missionIncentiveList[i];
				if (incentive.m_grade == 0) {
					incentive.m_grade = 999;
				}
			}
			// For example, grades 0, 3, 1 become 999, 3, 1 and sort to 1, 3, 999.
			m_missionIncentiveList.Sort(
				( ServerMissionIncentiveData item0, ServerMissionIncentiveData item1) => { return item0.m_grade - item1.m_grade; }
			);
		}
		
		if (MissionManager.Instance.IsTutorial) {
			TutorialSystem.instance().IsValid = false;
		}
		
		// A next mission switches to the three-button row, and its id is kept for
		// Trigger_NextButton.
		if (nextMissionId > 0) {
			m_missionNextId = nextMissionId;
			m_buttonType = emButton.ThreeButtons;
		}
		
		// Lets Update run its finishing step and start the popups.
		m_resultPosted = true;
	}
	
	//==========================================================================
	//		* Event_ServerSetTutorialComplete_Succeeded
	//--------------------------------------------------------------------------
	private void Event_ServerSetTutorialComplete_Succeeded()
	{
		m_resultPosted = true;
		m_isTutorialSend = false;
	}
	
	//==========================================================================
	//		* Event_ServerSetTutorialComplete_Failed
	//--------------------------------------------------------------------------
	private void Event_ServerSetTutorialComplete_Failed( ServerInterface.StatusCode statusCode )
	{
		m_isTutorialSend = false;
	}
	
	//==========================================================================
	//		* Event_ServerMissionPostResult_Failed
	//--------------------------------------------------------------------------
	private void Event_ServerMissionPostResult_Failed( ServerInterface.StatusCode statusCode )
	{
	}
	
	//==========================================================================
	//		* Event_ServerEventPostResult_Succeeded
	//--------------------------------------------------------------------------
	private void Event_ServerEventPostResult_Succeeded( ServerPlayerState playerState, List<int> titleIdList )
	{
		m_resultPosted = true;
		// Each title id, if any, gets its own popup in UpdatePopup.
		m_eventTitleList = titleIdList;
	}
	
	//==========================================================================
	//		* Event_ServerEventPostResult_Failed
	//--------------------------------------------------------------------------
	private void Event_ServerEventPostResult_Failed( ServerInterface.StatusCode statusCode )
	{
	}
	
	//==========================================================================
	//		* Event_ServerPostMultiResults_Succeeded
	//--------------------------------------------------------------------------
	private void Event_ServerPostMultiResults_Succeeded( ServerPlayerState playerState, ServerHirobaData hirobaData, ServerItemState incentiveData )
	{
		m_resultPosted = true;
		m_multiplayJoinIncentive = incentiveData;
		m_multiplayHirobaData = hirobaData;
		
		// Refreshes the multiplay panel with the hiroba data from the answer, replacing what
		// SetMultiPlay showed from ServerInterface.HirobaData.
		m_multiStatus.Setting( hirobaData );
	}
	
	//==========================================================================
	//		* Event_ServerPostMultiResults_Failed
	//--------------------------------------------------------------------------
	private void Event_ServerPostMultiResults_Failed( ServerInterface.StatusCode statusCode )
	{
		// 広場終了リトライ対応
		if (statusCode == ServerInterface.StatusCode.AlreadyHirobaEnd) {
			// An ended hiroba still counts as answered, so the screen completes with the end
			// message and variant 1 of the retry button. Other status codes change nothing here.
			m_resultPosted = true;
			m_isHirobaEnd = true;
			
			// リトライボタン消去
			m_retryButton.UseOnly(1);
		}
	}
	
	//==========================================================================
	//		* SetButtonVisible
	//--------------------------------------------------------------------------
	private void SetButtonVisible( bool on )
	{
		// When on, exactly one row is shown, chosen by m_buttonType; when off, both rows are
		// hidden.
		if (on) {
			if (m_buttonType == emButton.TwoButtons) {
				m_buttonObject[0].SetActive(true);
				m_buttonObject[1].SetActive(false);
			} else {
				m_buttonObject[0].SetActive(false);
				m_buttonObject[1].SetActive(true);
			}
		} else {
			m_buttonObject[0].SetActive(false);
			m_buttonObject[1].SetActive(false);
		}
	}
	
	//==========================================================================
	//		* SetScore
	//--------------------------------------------------------------------------
	private void SetScore()
	{
		// Run values from the trackers. SetMission then replaces several of them with the
		// mission's own counts.
		m_setCounter[(int)emCounter.Distance] = (int)ScoreTracker.SonicDistanceTravelled;
		m_setCounter[(int)emCounter.Time] = (int)ScoreTracker.SonicRunningTime;
		m_setCounter[(int)emCounter.Speed] = SonicSplineTracker.Tracker.Handling.SpeedLevel;
		m_setCounter[(int)emCounter.Pearl] = ScoreTracker.PearlCount;
		m_setCounter[(int)emCounter.Enemy] = PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.EnemyDestroyed]; // エネミー破壊数
		// Ring counters are filled in every mode; ring-based event points count them.
		m_setCounter[(int)emCounter.Ring] = RingStorage.HeldRingsView;
		m_setCounter[(int)emCounter.RingBonus] = RingStorage.GetBonusRings();
		m_setCounter[(int)emCounter.Score] = (int)ScoreTracker.CurrentScore;
		// There is no stored best until a mode setup supplies one.
		m_setCounter[(int)emCounter.Best] = 0;
		
		m_bestScoreType = emCounter.None;
		
		// Every display starts at 0 with no highlight; the mode setups highlight the counters that
		// matter.
		for (int i = 0; i < m_scoreCounter.Length; ++i) {
			m_scoreCounter[i].SetNumber(0);
			m_scoreCounter[i].SetEffect(false);
		}
	}
	
	//==========================================================================
	//		* SetMission
	//--------------------------------------------------------------------------
	private void SetMission()
	{
		// ヘッター文言
		m_stringWork.Length = 0;
		// The title is the mission title text with the mission number formatted in.
		m_stringWork.AppendFormat( LanguageStrings.First.GetString("RESULT_MISSION_TITLE"), MissionManager.Instance.Number );
		m_titleText.gameObject.SetActive(true);
		m_titleText.text = m_stringWork.ToString();
		m_titleTextSys.enabled = false;
		
		MissionManager.Content[] contents = MissionManager.Instance.Contents;
		m_setCounter[(int)emCounter.Distance] = contents[(int)MissionManager.emType.Distance].Current;
		m_setCounter[(int)emCounter.Time] = contents[(int)MissionManager.emType.Time].Current;
		m_setCounter[(int)emCounter.Pearl] = contents[(int)MissionManager.emType.Pearl].Current;
		m_setCounter[(int)emCounter.Score] = contents[(int)MissionManager.emType.Score].Current;
		// The enemy counter shows whichever of Enemy, Crabmeat and Spikes is configured, checked
		// in that order.
		if (MissionManager.Instance.IsSetting(MissionManager.emType.Enemy)) {
			m_setCounter[(int)emCounter.Enemy] = contents[(int)MissionManager.emType.Enemy].Current;
		} else if (MissionManager.Instance.IsSetting(MissionManager.emType.Crabmeat)) {
			m_setCounter[(int)emCounter.Enemy] = contents[(int)MissionManager.emType.Crabmeat].Current;
		} else if (MissionManager.Instance.IsSetting(MissionManager.emType.Spikes)) {
			m_setCounter[(int)emCounter.Enemy] = contents[(int)MissionManager.emType.Spikes].Current;
		}
		
		// ハイスコア
		m_bestScoreObj.SetActive(true);
		m_bestScoreType = emCounter.Score;
		int bestScore = MissionManager.Instance.ServerData.bestScore;
		// Best keeps the old value so Update can animate the new score passing it.
		m_setCounter[(int)emCounter.Best] = bestScore;
		m_scoreCounter[(int)emCounter.Best].SetNumber(bestScore);
		if (MissionManager.Instance.IsComplete) {
			// Only a completed mission updates the stored best, keeping the higher of the old best
			// and this score: 3000 and 3200 give 3200.
			MissionManager.Instance.ServerData.bestScore = Mathf.Max( bestScore, m_setCounter[(int)emCounter.Score] );
			m_isUpdateBestScore = true;
			m_missionStatus.Setting(MissionManager.Instance.Number, -1, MissionManager.Instance.ServerData.clearGrade);
			// If the server data says the mission had not been cleared before, the previous
			// mission map and id are reset to -1.
			if (!MissionManager.Instance.ServerData.IsCleard) {
				ServerInterface.PlayerState.m_prevMissionMapId = -1;
				ServerInterface.PlayerState.m_prevMissionId = -1;
			}
		} else {
			// A failed mission shows the failure reason instead of the clear grade and leaves the
			// Best display unchanged.
			MissionManager.emType reason = MissionManager.Instance.GetFailedReason();
			m_missionStatus.Setting(MissionManager.Instance.Number, -1, reason);
			m_isUpdateBestScore = false;
		}
		
		// 左下の8種カウンター
		if (MissionManager.Instance.IsSetting(MissionManager.emType.Distance)) {
			m_scoreCounter[(int)emCounter.Distance].SetEffect(true);
		}
		if (MissionManager.Instance.IsSetting(MissionManager.emType.Time)) {
			m_scoreCounter[(int)emCounter.Time].SetEffect(true);
		}
		if (MissionManager.Instance.IsSetting(MissionManager.emType.Pearl)) {
			m_scoreCounter[(int)emCounter.Pearl].SetEffect(true);
		}
		if (MissionManager.Instance.IsSetting(MissionManager.emType.Enemy)
		 || MissionManager.Instance.IsSetting(MissionManager.emType.Crabmeat)
		 || MissionManager.Instance.IsSetting(MissionManager.emType.Spikes))
		{
			m_scoreCounter[(int)emCounter.Enemy].SetEffect(true);
		}
		if (MissionManager.Instance.IsSetting(MissionManager.emType.Score)) {
			m_scoreCounter[(int)emCounter.Score].SetEffect(true);
		}
	}
	
	//==========================================================================
	//		* SetEvent
	//--------------------------------------------------------------------------
	private void SetEvent()
	{
		// ヘッター文言
		m_titleText.gameObject.SetActive(true);
		m_titleText.text = LanguageStrings.First.GetString("RESULT_EVENT_TITLE");
		m_titleTextSys.enabled = false;
		
		// The shared event state is updated in place below.
		ServerEventData eventData = ServerInterface.EventState.eventData;
		
		// The status panel is filled before this run's value is applied to the event point below.
		int newCurrentPoint = MenuEventStatus.GetCurrentPoint(eventData);
		m_eventStatus.Setting(eventData, newCurrentPoint);
		
		bool isBest = false;
		emCounter newCounter = emCounter.None;
		// Maps the event type to the counter it ranks by. BEST types compare against the stored
		// point, TOTAL types add to it, and unlisted types leave None.
		switch (eventData.type) {
		case Constants.Event.TYPE_SCORE_BEST:
			isBest = true;
			newCounter = emCounter.Score;
			break;
		case Constants.Event.TYPE_SCORE_TOTAL:
			newCounter = emCounter.Score;
			break;
		case Constants.Event.TYPE_DISTANCE_BEST:
			isBest = true;
			newCounter = emCounter.Distance;
			break;
		case Constants.Event.TYPE_DISTANCE_TOTAL:
			newCounter = emCounter.Distance;
			break;
		case Constants.Event.TYPE_TIME_BEST:
			isBest = true;
			newCounter = emCounter.Time;
			break;
		case Constants.Event.TYPE_TIME_TOTAL:
			newCounter = emCounter.Time;
			break;
		case Constants.Event.TYPE_RING_BEST:
			isBest = true;
			newCounter = emCounter.Ring;
			break;
		case Constants.Event.TYPE_RING_TOTAL:
			newCounter = emCounter.Ring;
			break;
		case Constants.Event.TYPE_ENEMY_BEST:
			isBest = true;
			newCounter = emCounter.Enemy;
			break;
		case Constants.Event.TYPE_ENEMY_TOTAL:
			newCounter = emCounter.Enemy;
			break;
		case Constants.Event.TYPE_ORB_BEST:
			isBest = true;
			newCounter = emCounter.Pearl;
			break;
		case Constants.Event.TYPE_ORB_TOTAL:
			newCounter = emCounter.Pearl;
			break;
		};
		
		if (newCounter != emCounter.None) {
			int counterIndex = (int)newCounter;
			// BEST example: a stored point of 5000 and a score of 6200 show Best as 5000, animate
			// it to 6200, and set the point to 6200. TOTAL example: a point of 1200 plus 300 rings
			// gives 1500.
			if (isBest) {
				m_bestScoreType = newCounter;
				m_setCounter[(int)emCounter.Best] = eventData.point;
				m_scoreCounter[(int)emCounter.Best].SetNumber(eventData.point);
				eventData.point = Mathf.Max( m_setCounter[counterIndex], eventData.point );
			} else {
				eventData.point += m_setCounter[counterIndex];
			}
			m_scoreCounter[counterIndex].SetEffect(true);
		}
		
		// The Best display appears only for BEST types, since only they set m_bestScoreType.
		m_bestScoreObj.SetActive( m_bestScoreType != emCounter.None );
		m_isUpdateBestScore = true;
	}
	
	//==========================================================================
	//		* SetMultiPlay
	//--------------------------------------------------------------------------
	private void SetMultiPlay()
	{
		ServerHirobaData hirobaData = ServerInterface.HirobaData;
		
		// ヘッター文言
		m_titleText.gameObject.SetActive(false);
		m_titleTextSys.enabled = true;
		m_titleTextSys.text = hirobaData.name;
		
		m_multiStatus.Setting( hirobaData );
		
		// Highlights the counter the hiroba rule ranks by; both time rules use the time counter.
		switch (hirobaData.ruleId) {
		case Constants.Multiplay.TYPE_SCORE_ATTACK_LIMITED:
			m_scoreCounter[(int)emCounter.Score].SetEffect(true);
			break;
		case Constants.Multiplay.TYPE_ENEMY_ATTACK_LIMITED:
			m_scoreCounter[(int)emCounter.Enemy].SetEffect(true);
			break;
		case Constants.Multiplay.TYPE_LONG_RUN:
			m_scoreCounter[(int)emCounter.Distance].SetEffect(true);
			break;
		case Constants.Multiplay.TYPE_SCORE_ATTACK:
			m_scoreCounter[(int)emCounter.Score].SetEffect(true);
			break;
		case Constants.Multiplay.TYPE_TIME_ATTACK:
		case Constants.Multiplay.TYPE_SPEED_LEVEL:
			m_scoreCounter[(int)emCounter.Time].SetEffect(true);
			break;
		};
		
		m_bestScoreObj.SetActive(false);
	}
	
	//==========================================================================
	//		* Trigger_SkipResultsScreen
	//--------------------------------------------------------------------------
	private void Trigger_SkipResultsScreen()
	{
		// Skip is ignored until the server has answered.
		if (!m_resultPosted) { return; }
		if (!m_isSkip) {
			m_skipButton.SetActive(false);
			m_isSkip = true;
			// Jumps the count to its end, so the next Update shows the final values and runs the
			// finishing step.
			if (m_currentCountTime < m_scoreCountTime) {
				m_currentCountTime = m_scoreCountTime;
			}
			
			Audio.PlayClip( m_audioDecisionScore, false );
		}
	}
	
	//==========================================================================
	//		* Trigger_OkButton
	//--------------------------------------------------------------------------
	private void Trigger_OkButton()
	{
		if (m_isBlockButton) {
			return;
		}
		// Once this is set, every handler that checks m_isBlockButton returns without acting.
		m_isBlockButton = true;
		
		// Clearing m_isInFlow lets the next OnDisable run its teardown.
		m_isInFlow = false;
		GuiTrigger.Hide();
	}
	
	//==========================================================================
	//		* Trigger_RetryButton
	//--------------------------------------------------------------------------
	private void Trigger_RetryButton()
	{
		if (m_isBlockButton) { return; }
		
		// リザルト通信エラー
		if (CommunicationErrorWatcher.Instance.IsWaitReset) {
			CallResetPopup();
			return;
		}
		
		if (GameState.GetGameMode() == GameState.GameMode.Mission) {
			PopupMission popup = PopupBase.Create<PopupMission>( DialogStack.Type.Mission );
			// Merges this run's stars into the stored clear grade before the popup shows them:
			// 0b001 | 0b110 gives 0b111.
			MissionManager.Instance.ServerData.clearGrade |= m_missionStar;
			popup.SetContent( MissionManager.Instance.Number, string.Empty, MissionManager.Instance.ServerData.clearGrade, MissionManager.Instance.ServerData.bestScore );
			popup.TriggerOkButton = popup.TriggerCloseButton = () => {};
			popup.SetBackButtonFace( PopupMission.emBackButtonFace.BACK );
			popup.SetRetry(true);
			// Marks a plain retry, so Event_OnRetryActivation repeats the same mission.
			m_isNext = false;
		} else if (GameState.GetGameMode() == GameState.GameMode.Event) {
			PopupEvent popup = PopupBase.Create<PopupEvent>( DialogStack.Type.Event );
			popup.SetContent();
			popup.VisibleOkButton = true;
			popup.TriggerOkButton = () => {};
			popup.VisibleBackButton = false;
			popup.SetRetry(true);
		} else if (GameState.GetGameMode() == GameState.GameMode.Multiplay) {
			PopupMultiplay popup = PopupBase.Create<PopupMultiplay>( DialogStack.Type.Multiplay );
			popup.SetContent( ServerInterface.HirobaData );
			popup.SetBackButtonFace( PopupMultiplay.emBackButtonFace.BACK );
			popup.SetRetry(true);
		}
	}
	
	//==========================================================================
	//		* Trigger_NextButton
	//--------------------------------------------------------------------------
	private void Trigger_NextButton()
	{
		if (m_isBlockButton) {
			return;
		}
		// リザルト通信エラー
		if (CommunicationErrorWatcher.Instance.IsWaitReset) {
			CallResetPopup();
			return;
		}
		
		// The next mission may have no server data; the popup then shows no stars and a best of 0.
		ServerMissionData md = ServerInterface.MissionState.GetMissionData( m_missionNextId );
		int clear = 0;
		int best = 0;
		if (md != null) {
			clear = md.clearGrade;
			best = md.bestScore;
		}
		
		PopupMission popup = PopupBase.Create<PopupMission>( DialogStack.Type.Mission );
		popup.SetContent( m_missionNextId, string.Empty, clear, best );
		popup.TriggerOkButton = popup.TriggerCloseButton = () => {};
		popup.SetBackButtonFace( PopupMission.emBackButtonFace.BACK );
		popup.SetRetry(true);
		m_isNext = true;
	}
	
	//==========================================================================
	//		* CallResetPopup
	//--------------------------------------------------------------------------
	private void CallResetPopup()
	{
		string message = LanguageStrings.First.GetString("ERROR_TIMEOVER");
		PopupMessage popup = PopupBase.Create<PopupMessage>( DialogStack.Type.MessagePopup );
		popup.SetOkContent( message );
		// Closing the message acts as OK and ends the flow, so OnDisable then raises the game
		// reset request.
		popup.TriggerOnHidden = () => {
			Trigger_OkButton();
		};
	}
	
	//==========================================================================
	//		* Event_OnRetryActivation
	//--------------------------------------------------------------------------
	private void Event_OnRetryActivation()
	{
		// After the next button, retry starts the next mission; otherwise the current mode is
		// flagged for retry. In both cases OK then closes the screen.
		if (m_isNext) {
			GameState.RetrySetting( m_missionNextId );
		} else {
			GameState.IsRetry = true;
		}
		Trigger_OkButton();
	}
	
	//==========================================================================
	//		* Event_ResetGameState
	//--------------------------------------------------------------------------
	private void Event_ResetGameState( GameState.Mode mode )
	{
		// Lets the next OnDisable run its teardown even though OK was not pressed.
		m_isInFlow = false;
	}
	
	//==========================================================================
	//		* Trigger_RankingButton
	//--------------------------------------------------------------------------
	private void Trigger_RankingButton( GameObject callerObject )
	{
		// Uses the same guards as the retry and next buttons before changing page.
		if (m_isBlockButton) { return; }
		// リザルト通信エラー
		if (CommunicationErrorWatcher.Instance.IsWaitReset) {
			CallResetPopup();
			return;
		}
		
		Trigger_LoadAndMoveToPage( callerObject );
	}
}
