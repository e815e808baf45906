/*
 * Tracks the conditions of one run and decides when the run succeeds or fails. A Content array
 * indexed by emType holds each condition's current value, target and limit kind. SetNumber,
 * SetMission or SetGoal fill the array, StartMission sets the step to Busy, and the
 * OnNewGameStarted event then installs UpdateBusy as the per-frame handler. UpdateBusy copies live
 * stats into Contents and evaluates them: success switches to UpdateComplete, whose schedulers
 * fire the HUD, sound, spring and game-over steps on a timer, and failure switches to
 * UpdateFailed. ResetGameState clears everything and, on a mission retry, reloads the mission.
 */
using UnityEngine;
using System.Collections;
using System;
using Belletra;	// for DataBase force reading class

/// <summary>
/// タスク管理
/// </summary>
public class MissionManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake to the instance that woke most recently, and null before that.
	/// </summary>
	static MissionManager s_instance = null;
	public static MissionManager Instance {
		get { return s_instance; }
	}

	/// <summary>
	/// Size of Contents. It covers emType values Score through SpeedLv (indices 0 to 8), so None
	/// and Death have no slot.
	/// </summary>
	public static readonly int TYPE_NUM = 9;
	public static readonly int LIMIT_NUM = Enum.GetValues(typeof(emLimit)).Length;

	//
	const float WAIT_MISSION_CLEAR_RUN = 2.0f;
	const float WAIT_MISSION_CLEAR = 3.0f;
	const float WAIT_MISSION_FAILED = 3.0f;
	
	/// <summary>
	/// The clear sound starts 0.1 seconds into the complete sequence, at volume factor 3.
	/// </summary>
	const float DELAY_MISSION_CLEAR_SE = 0.1f;
	const float VOLUME_MISSION_CLEAR_SE = 3.0f;

	/// <summary>
	/// In countdown mode, GetTimeType reports TimeUp once fewer than this many seconds remain.
	/// </summary>
	const float TIMEUP_WARNING_SECOND = 10.0f;		

	/// <summary>
	/// Index 5. The goal scans start here, so Distance, Time, Spring and SpeedLv are the only types
	/// that count as goals.
	/// </summary>
	const int GOAL_TYPE_START = (int)emType.Distance;

	[SerializeField] AudioClip m_audioTermsComplete = null;
	[SerializeField] AudioClip m_audioComplete = null;
	#region value, const variable, definition

	enum emStep
	{
		Invalid,		// 無効
		Busy,			// 処理中
		Complete,		// 完了
		Failed,			// 失敗
		Death,			// 死亡
	}

	/// <summary>
	/// One Scheduler per emCompleteSchedule step, with the enum value used as the array index.
	/// </summary>
	static readonly int COMPLETE_SCHEDULE_NUM = Enum.GetValues(typeof(emCompleteSchedule)).Length;

	enum emCompleteSchedule
	{
		ClearHUD,
		Spring,
		Se,
		Finish,
	}

	public enum emLimit
	{
		None,		// 未設定
		Over,		// - 超える
		Under,		// - 下回わる
	}

	public enum emType
	{
		Score,		// スコア
		Pearl,		// 真珠
		Enemy,		// 敵
		Crabmeat,	// カニ
		Spikes,		// とげとげ
		Distance,	// 距離
		Time,		// 時間
		Spring,		// スプリング
		SpeedLv,	// スピード
		None,		// 入れてはいけない
		Death,		// 失敗理由：死亡系
	}
    public enum emTimeType
    {
        Normal,
        TimeUp,         // タイムアップ
        Extend,         // 延長目標
    }

	// class ================================
	public class Content 
	{
		/// <summary>
		/// Over means Current must reach Target, Under means Current must stay at or below Target,
		/// and None marks a plain goal.
		/// </summary>
		public int Current;
		public int Target;
		public emLimit Type;

		public Content() {
			Clear();
		}
		public void Clear() { 
			Current = Target = 0;
			Type = emLimit.None;
		}

		/// <summary>
		/// Conditions that are not Over always pass this check, so the array-wide AND in
		/// IsOverComplete only tests Over entries.
		/// </summary>
		public bool IsOverComplete() { 
			if(Type == emLimit.Over) {
				return (Current >= Target);
			}
			return true;
		}

		/// <summary>
		/// Conditions that are not Under always pass. For example, an Under condition with Target 3
		/// fails once Current becomes 4.
		/// </summary>
		public bool IsUnderComplete() { 
			if(Type == emLimit.Under) {
				return (Current <= Target);
			}
			return true;
		}

		/// <summary>
		/// A Target of zero or less means no goal was set, so such a condition is never reached.
		/// </summary>
		public bool IsGoal() {
			if(Target <= 0)
				return false;
			return (Current>=Target);
		}

		public bool IsGoalFailed() {
			if(Target <= 0)
				return false;
			return (Current<Target);
		}

		/// <summary>
		/// A condition counts as configured if it has a positive Target or any limit kind, even
		/// when Target is 0.
		/// </summary>
		public bool IsSetting() { return (Target>0 || Type != emLimit.None); }
	}

	/// <summary>
	/// Holds one pending callback and its start time, and fires that callback at most once.
	/// </summary>
	class Scheduler
	{
		public delegate void Callback();

		float m_time;
		Callback m_callback;

		public Scheduler() {
		}

		public void Set(Callback callback, float time) {
			m_time = time;
			m_callback = callback;
		}
		
		/// <summary>
		/// Returns false only when nothing is pending. A time equal to m_time does not fire yet;
		/// after firing, the callback is dropped so later calls do nothing.
		/// </summary>
		public bool Update(float time) {
			if(m_callback == null)
				return false;
			if(time > m_time) {
				m_callback();
				m_callback = null;
			}
			return true;
		}
	}
	#endregion


	#region member variable
	private ServerMissionData m_serverData = null;
	public ServerMissionData ServerData {
		get { return m_serverData; }
		set { m_serverData = value; }
	}

	/// <summary>
	/// Last stage passed to GetSpringType. -1 forces the stage-change selection to reinitialise on
	/// the next call.
	/// </summary>
	int m_stage = -1;
	/// <summary>
	/// Elapsed seconds of the complete sequence. A negative value means the schedulers have not
	/// been armed yet.
	/// </summary>
	float m_timer = -1.0f;
	Scheduler[] m_scheduler = new Scheduler[COMPLETE_SCHEDULE_NUM];
	/// <summary>
	/// Set at completion when the speed level is at least the mission's Star3 value; GetStarCount
	/// reads it.
	/// </summary>
	bool m_isGetStar3 = false;

    #endregion

    #region member variable
    /// <summary>
    /// Invalid when no mission is running, Busy while evaluating, and Complete, Failed or Death
    /// once the outcome is decided.
    /// </summary>
    emStep m_step;
	/// <summary>
	/// Loaded from the mission record and stepped up or down by spring events.
	/// </summary>
	float m_difficulty;
	/// <summary>
	/// Spring table id from the mission record, which GetSpringType passes to the stage-change
	/// table.
	/// </summary>
	int m_springTable;
	#endregion

	delegate void DoUpdate();
	/// <summary>
	/// Handler that Update runs each frame: UpdateBusy, UpdateComplete, UpdateFailed, or null when
	/// idle.
	/// </summary>
	DoUpdate m_update;

	/// <summary>
	/// 0 when the conditions were set directly through SetMission or SetGoal rather than loaded by
	/// SetNumber.
	/// </summary>
	int m_missionNo;
	/// <summary>
	/// Seconds the extend-time power-up added to the Time target. GetTimeType reports Extend while
	/// running time is below this value.
	/// </summary>
	float m_extendTime = 0f;
	/// <summary>
	/// Cached by StartMission so that UpdateBusy does not rescan Contents every frame.
	/// </summary>
	bool m_isOverMission = false;
	bool m_isUnderMission = false;
	/// <summary>
	/// When true, GetTime returns elapsed time instead of a countdown, and GetTimeType returns
	/// Normal.
	/// </summary>
	bool m_isTimeCountUp = false;

	/// <summary>current content</summary>
	public Content[] Contents { get; private set; }

	/// <summary>
	/// all clear
	/// </summary>
	public void AllClear() {

		// Resets every condition but leaves the step, the handler and the mission number
		// unchanged.
		for(int i=0; i<Contents.Length; i++) {
			Contents[i].Clear();
		}
		m_extendTime = 0f;
		m_isTimeCountUp = false;
	}

	public bool IsSetting(emType type) {
		return Contents[(int)type].IsSetting();
    }

	/// <summary>
	/// set Mission
	/// </summary>
	public void SetMission(emType type, int value, emLimit limitType) {
		// Overwrites only this type's entry, so call AllClear first to start fresh. The mission
		// number is reset to 0 to mark a hand-built mission.
		Content content = Contents[(int)type];
		content.Target = value;
		content.Type = limitType;
		m_missionNo = 0;
    }

    public void SetGoal(MissionManager.emType type, int value)
    {
        // A goal has no limit kind, so it affects only IsGoal and never the Over or Under checks.
        Content content = Contents[(int)type];
        content.Target = value;
        content.Type = emLimit.None;
        m_missionNo = 0;
    }
	/// <summary>
	/// Loads the terms of mission no from the database without clearing existing conditions. Time
	/// and Spring terms become goals, other terms keep their limit kind, and negative term types
	/// are skipped. The number is stored after the loop because SetMission and SetGoal reset it to
	/// 0. The method returns true.
	/// </summary>
	public bool SetNumber(int no) {
		DbCtrMission dbCtrMission = DbManager.Instance.GetDbCtrMission();
		DbMission dbMission = dbCtrMission.GetDbMission(no);

		for(int i=0; i<dbMission.GetTermsCount(); i++) {
			DbMission.Terms terms = dbMission.GetTerms(i);
	        if(terms.Type >= 0) {
	            if(terms.Type == (int)emType.Time || terms.Type == (int)emType.Spring) {
	                this.SetGoal((emType)terms.Type, terms.Target);
	            } else {
	                this.SetMission((emType)terms.Type, terms.Target, (emLimit)terms.Limit);
	            }
	        }
		}

		m_missionNo = no;
		m_difficulty = dbMission.Difficulty;
		m_springTable = dbMission.Spring;
		
		return true;
	}

	bool IsOverMission() {
		for(int i=0; i<Contents.Length; i++) {
			if(Contents[i].Type == emLimit.Over)
				return true;
		}
		return false;
	}

	bool IsUnderMission() {
		for(int i=0; i<Contents.Length; i++) {
			if(Contents[i].Type == emLimit.Under)
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when every Over condition has reached its target, and also true when there are no Over
	/// conditions.
	/// </summary>
	bool IsOverComplete() {
		for(int i=0; i<Contents.Length; i++) {
			if(Contents[i].IsOverComplete() == false)
				return false;
		}
		return true;
	}

	/// <summary>
	/// True as soon as any Under condition goes past its target.
	/// </summary>
	bool IsUnderFailed() {
		for(int i=0; i<Contents.Length; i++) {
			if(Contents[i].IsUnderComplete() == false)
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when any goal from Distance onward has reached its target.
	/// </summary>
	bool IsGoal() {
		for(int i = GOAL_TYPE_START; i<Contents.Length; i++) {
			if(Contents[i].IsGoal() )
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the first cause found, checked in order: death, then a broken Under limit, then an
	/// unmet Over limit, then the goal-type scan. If none applies it returns Distance.
	/// </summary>
	public emType GetFailedReason() {
		if(IsDeath)
			return emType.Death;
		for(int i=0; i<Contents.Length; i++) {
			if(Contents[i].IsUnderComplete() == false) {
				return (emType)i;
			}
		}
		for(int i=0; i<Contents.Length; i++) {
			if(Contents[i].IsOverComplete() == false) {
				return (emType)i;
			}
		}
		for(int i = GOAL_TYPE_START; i<Contents.Length; i++) {
			if(Contents[i].IsGoalFailed() == false) {
				return (emType)i;
			}
		}
		return emType.Distance;
	}

	/// <summary>
	/// スピードレベル3ゲットしてるか
	/// </summary>
	/// <returns></returns>
	public bool IsCompleteSpeedLevel() {
		return m_isGetStar3;
	}

	/// <summary>
	/// Returns a bit mask rather than a count. Bit 0 is set for any run that has not failed, bit 1
	/// when the current character equals the mission's Star2 value, and bit 2 for the speed-level
	/// star. For example, the matching character without the speed star gives 1|2 = 3.
	/// </summary>
	public int GetStarCount() {
		if(IsFailed) {
			return 0;
		}

		DbCtrMission dbCtrMission = DbManager.Instance.GetDbCtrMission();
		DbMission dbMission = dbCtrMission.GetDbMission(m_missionNo);

		int star = 1;
		if(CharacterManager.CurrentCharacter == (CharacterManager.Type)dbMission.Star2) {
		   star |= 0x02;
		}
		if(m_isGetStar3) {
			star |= 0x04;
		}
		return star;
	}

	public void PlayCompleteAudio()
	{
		Audio.PlayClip(m_audioTermsComplete);
	}

	/// <summary>
	/// Gives consecutive HUD slots only to configured counter conditions. For example, with Pearl
	/// unset and Enemy and Spikes set, Enemy gets slot 0 and Spikes gets slot 1.
	/// </summary>
	void InitHUD() {
		int index = 0;
		if(Contents[(int)emType.Pearl].IsSetting()) { 
			EventDispatch.GenerateEvent("OnInitOtherCountHUD", index, OtherCountHUD.emType.Orb);
			index++;
		}
		if(Contents[(int)emType.Enemy].IsSetting()) {
			EventDispatch.GenerateEvent("OnInitOtherCountHUD", index, OtherCountHUD.emType.Enemy);
			index++;
		}
		if(Contents[(int)emType.Crabmeat].IsSetting()) {
			EventDispatch.GenerateEvent("OnInitOtherCountHUD", index, OtherCountHUD.emType.Crabmeat);
			index++;
		}
		if(Contents[(int)emType.Spikes].IsSetting()) {
			EventDispatch.GenerateEvent("OnInitOtherCountHUD", index, OtherCountHUD.emType.Spikes);
			index++;
		}
	}

	

	#region property
	public bool IsBusy { 
		get { return (m_step != emStep.Invalid); }
	}

	public bool IsComplete {
		get { return (m_step == emStep.Complete); }
	}

	public bool IsFailed {
		get { return (m_step == emStep.Failed || m_step == emStep.Death); }
    }

    public bool IsDeath
    {
        get { return m_step == emStep.Death; }
    }

    /// <summary>
    /// True for Complete, Failed and Death, because these come after Busy in emStep.
    /// </summary>
    public bool IsFinish {
		get { return m_step > emStep.Busy; }
	}

	/// <summary>
	/// コンティニューできるかどうか
	/// </summary>
	public bool IsAbleContinue {
		// Only a run that ended in death may continue; a failed condition may not.
		get { return IsDeath; }
	}

	/// <summary>
	/// チュートリアルミッションか
	/// </summary>
	public bool IsTutorial {
		get { return IsBusy && IsTutorialMission(m_missionNo); }
	}

	public static bool IsTutorialMission( int missionNo ) {
		return ( missionNo == 1 );
	}

	/// <summary>
	/// 難易度
	/// </summary>
	public float Difficulty {
		get { return m_difficulty; }
		set { m_difficulty = value; }
	}

	/// <summary>
	/// Reinitialises the stage-change selection whenever the stage differs from the last one seen.
	/// It then draws the next spring type from this mission's table using the given random source.
	/// </summary>
	public SpringTV.Type GetSpringType(int stage, System.Random rnd)
	{
		if (m_stage != stage) {
			DbManager.Instance.GetDbCtrStageChange().InitSelect();
			m_stage = stage;
		}

		return (SpringTV.Type)DbManager.Instance.GetDbCtrStageChange().GetNextStage(m_springTable, rnd);
	}

	/// <summary>
	/// Draws one spring type per lane using stage 0. The first draw finds m_stage at -1 and
	/// reinitialises, and the later lanes share that selection. Resetting m_stage to -1 afterwards
	/// makes the next GetSpringType call start fresh.
	/// </summary>
	public void SettingRunningStart()
	{
		DbManager.Instance.GetDbCtrStageChange().InitSelect();
		
		for(int i = 0; i < Track.LaneCount; ++i)
		{
			SpringTV.Type springType = GetSpringType(0, TrackGenerator.Instance.Random);
			EventDispatch.GenerateEvent("ChangeSpringTV", (Track.Lane)i, springType);
		}
		
		m_stage = -1;
    }


    /// <summary>
    /// ミッション番号
    /// </summary>
    public int Number {
        get { return m_missionNo; }
    }

    public int MaxNumber
    {
        get { return DbManager.Instance.GetDbCtrMission().Count; }
    }

    /// <summary>
    /// 引数を含めて最後のミッションか？
    /// </summary>
    public bool IsLast(int number) {
		// Any number at or beyond the mission count counts as the last mission.
		return number >= MaxNumber;
	}

    /// <summary>
    /// 現在が最後のミッションか？
    /// </summary>
    public bool IsLast() {
		return IsLast(m_missionNo);
	}

	public bool IsTimeCountUp {
		set { m_isTimeCountUp = value; }
	}
	#endregion

	#region MonoBehaviour function
	/// <summary>
	/// Must run after the setup calls, because it caches whether Over and Under conditions exist.
	/// Server data is fetched only for a database mission whose number differs from the cached
	/// record's.
	/// </summary>
	public void StartMission() {
		m_step = emStep.Busy;
		m_isOverMission = IsOverMission();
		m_isUnderMission = IsUnderMission();

        if (((m_serverData == null || m_serverData.missionId != m_missionNo) && m_missionNo != 0))
        {
            m_serverData = ServerInterface.MissionState.GetMissionData(m_missionNo);
		}
		InitHUD();
	}

	/// <summary>
	/// Builds the Contents and Scheduler arrays before any setup call can use them, and registers
	/// for the events handled by the Event_ methods.
	/// </summary>
	void Awake() {
		s_instance = this;

		// 値
		Contents = new Content[TYPE_NUM];
		for(int i=0; i<Contents.Length; i++) {
			Contents[i] = new Content();
		}

		// スケジューラ
		for(int i=0; i<m_scheduler.Length; i++) {
			m_scheduler[i] = new Scheduler();
		}



        // イベント登録
        EventDispatch.RegisterInterest("OnNewGameStarted", this);
		EventDispatch.RegisterInterest("ResetGameState", this);
        EventDispatch.RegisterInterest("OnSonicNearDeath", this);
        EventDispatch.RegisterInterest("OnSonicDeath", this);
        EventDispatch.RegisterInterest("OnSpringStart", this);
        EventDispatch.RegisterInterest("OnSonicResurrection", this);

        /* 【サーバエラー】
		 * サーバクラッシュなどで正常なステータスが取得できない場合、
		 * クリア済みにして処理が上がらないようにしておく。
		 */ 
		m_dummyData = new ServerMissionData();
		// This single record is reused, and ResetGameState overwrites its missionId on each retry
		// that needs it.
		m_dummyData.status = 2;
	}


	void Update() {
		// UpdateもBusyじゃない間も動くんだよ
		if(m_update != null)
			m_update();
	}

	/// <summary>
	/// Each frame, copies live stats into Current for all nine conditions, then decides the
	/// outcome.
	/// </summary>
	void UpdateBusy() {

		// value 
		Contents[(int)emType.Score].Current = (int)ScoreTracker.Score;
		Contents[(int)emType.Pearl].Current = ScoreTracker.PearlCount;
        Contents[(int)emType.Enemy].Current = PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.EnemyDestroyed];
        Contents[(int)emType.Crabmeat].Current = PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.Crabmeat];
        Contents[(int)emType.Spikes].Current = PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.SpikeHurts];
        Contents[(int)emType.Distance].Current = (int)ScoreTracker.SonicDistanceTravelled;
		Contents[(int)emType.Time].Current = (int)ScoreTracker.SonicRunningTime;
		Contents[(int)emType.Spring].Current = TrackGenerator.Instance.SpringCount;
		Contents[(int)emType.SpeedLv].Current = SonicSplineTracker.Tracker.Handling.SpeedLevel;

		bool isComplete = IsOverComplete();
		bool isFailed = IsUnderFailed();
		bool isGoal = IsGoal();

		// With Under conditions present, success also needs a reached goal; with only Over
		// conditions, meeting every Over target is enough. In both cases no Under limit may be
		// broken. For example, Over Pearl 50 with Under Spikes 0 and a Distance goal completes
		// only once the distance is reached with 50 pearls and no spike hits.
		bool missionComplete = (isGoal || !m_isUnderMission) && ( isComplete && !isFailed);
		// With no Over or Under conditions, only the goal decides success.
		if (!m_isOverMission && !m_isUnderMission) {
			missionComplete = isGoal;		// Neither over or under. Only goal.
		}

		if ( missionComplete ) {
			EventDispatch.GenerateEvent("OnMissionComplete");

			// スピードレベル確認
			if(m_missionNo != 0) {
				DbCtrMission dbCtrMission = DbManager.Instance.GetDbCtrMission();
				DbMission dbMission = dbCtrMission.GetDbMission(m_missionNo);
				// The speed-level star is judged once, at the moment of completion, and only for
				// database missions.
				m_isGetStar3 = (SonicSplineTracker.Tracker.Handling.SpeedLevel >= dbMission.Star3);
			}

			// 無敵
            SonicSplineTracker.Tracker.Invulnerable = true;

			// 成功演出
			m_step = emStep.Complete;
			m_update = UpdateComplete;
		}
		else {
			// Fails when a goal was reached before every Over target was met, or when an Under
			// limit is broken. Otherwise the mission stays Busy.
			bool missionFailed = ((!isComplete && isGoal) || isFailed);
			
			if(missionFailed) { 	
				m_step = emStep.Failed;
				m_update = UpdateFailed;
			}
		}
	}

	void Schedule_CompleteClearHUD() {
		EventDispatch.GenerateEvent("OnMissionClearOn");
	}

	/// <summary>
	/// Hides the HUD and, unless a spring jump is already under way, resets the rotation and forces
	/// a spring.
	/// </summary>
	void Schedule_CompleteSpring() {
        EventDispatch.GenerateEvent("RequestDisplayHUD", false, false);

		if(!SonicSplineTracker.Tracker.IsSpringJumping) {
            SonicSplineTracker.Tracker.transform.rotation = Quaternion.identity;
            SonicSplineTracker.Tracker.ForceSpring();
		}
	}

    void Schedule_CompleteSe()
    {
        Audio.PlayClip(m_audioComplete, false, 1.0f, VOLUME_MISSION_CLEAR_SE);
    }

	/// <summary>
	/// Final step. It requests game over, clears the handler so nothing more runs each frame, and
	/// ends the invulnerability set at completion.
	/// </summary>
	void Schedule_CompleteFinish() {
        EventDispatch.GenerateEvent("OnMissionClearOff");
		m_timer = -1.0f;
		GameState.RequestGameOver(false);

		m_update = null;
        SonicSplineTracker.Tracker.Invulnerable = false;
	}

	/// <summary>
	/// The first frame arms all four schedulers and sets the timer to 0; later frames add the frame
	/// time and let each scheduler fire once its time has passed. The HUD fires on the first frame
	/// with positive elapsed time, the sound after 0.1 s, the spring after 2 s and the finish after
	/// 5 s.
	/// </summary>
	void UpdateComplete() {

		if(m_timer < 0.0f) {
			m_scheduler[(int)emCompleteSchedule.ClearHUD].Set(Schedule_CompleteClearHUD, 0f);
            m_scheduler[(int)emCompleteSchedule.Se].Set(Schedule_CompleteSe, DELAY_MISSION_CLEAR_SE);
            m_scheduler[(int)emCompleteSchedule.Spring].Set(Schedule_CompleteSpring, WAIT_MISSION_CLEAR_RUN);
			m_scheduler[(int)emCompleteSchedule.Finish].Set(Schedule_CompleteFinish, WAIT_MISSION_CLEAR + WAIT_MISSION_CLEAR_RUN);
			m_timer = 0.0f;
		}
		else {
			m_timer += Time.deltaTime;

			for(int i=0; i<m_scheduler.Length; i++) {
				m_scheduler[i].Update(m_timer);
			}
		}
	}

	/// <summary>
	/// Waits until HeadstartMonitor allows sudden death, then kills the player and stops updating;
	/// the step stays Failed.
	/// </summary>
	void UpdateFailed() {
		if(HeadstartMonitor.instance().IsAbleSuddenDeath()) {
			SonicSplineTracker.Tracker.ForceDeath();
			m_update = null;
		}
	}

	/// <summary>
	/// A coroutine for the caller to run. It shows the failed display and hides it after 3 seconds.
	/// </summary>
	public IEnumerator DrawFailed() {
		EventDispatch.GenerateEvent("OnMissionFailedOn");
		yield return new WaitForSeconds(WAIT_MISSION_FAILED);
		EventDispatch.GenerateEvent("OnMissionFailedOff");
	}

	/// <summary>
	/// In count-up mode it returns elapsed running time. Otherwise it returns -1 when there is no
	/// time goal, and the remaining seconds clamped at 0 when there is; for example, a 60 s target
	/// after 45.5 s gives 14.5.
	/// </summary>
	public float GetTime() {

		if(m_isTimeCountUp)
			return ScoreTracker.SonicRunningTime;

		if(Contents[(int)emType.Time].Target == 0)
			return -1f;

		float max = Contents[(int)emType.Time].Target;
        float time = max - ScoreTracker.SonicRunningTime;
		time = Mathf.Max(time, 0);
		return time;
	}

	/// <summary>
	/// Only in countdown mode: TimeUp once fewer than 10 s remain, otherwise Extend while running
	/// time is below the extension.
	/// </summary>
	public emTimeType GetTimeType() {
		if(m_isTimeCountUp == false) {
			float max = Contents[(int)emType.Time].Target;
			float time = max - ScoreTracker.SonicRunningTime;
			if(time < TIMEUP_WARNING_SECOND) {
                return emTimeType.TimeUp;
			}
			if(ScoreTracker.SonicRunningTime < m_extendTime) {
                return emTimeType.Extend;
			}
		}
        return emTimeType.Normal;
	}

	/// <summary>
	/// Starts evaluation only if StartMission already set Busy and no handler is running. Extension
	/// power-ups raise the Time and Distance targets only when those conditions are set; for
	/// example, a 60 s goal with a 10 s extension becomes 70.
	/// </summary>
	void Event_OnNewGameStarted() {
		if (IsBusy && null == m_update) {
			m_update = UpdateBusy;
			if(PowerUps.IsActive(PowerUps.Type.ExtendTime)) {
				Content contentTime = Contents[(int)emType.Time];
				if(contentTime.IsSetting()) {
					m_extendTime = PowerUps.GetParameter(PowerUps.Type.ExtendTime);
					contentTime.Target += (int)m_extendTime;
				}
			}
			if(PowerUps.IsActive(PowerUps.Type.ExtendDistance)) {
				Content contentDistance = Contents[(int)emType.Distance];
				if(contentDistance.IsSetting()) {
					contentDistance.Target += (int)PowerUps.GetParameter(PowerUps.Type.ExtendDistance);
				}
			}
			
		}	
	}

	/// <summary>
	/// Returns to idle and clears all conditions. On a mission-mode retry, a stored retry number
	/// reloads that mission and its server data, falling back to the shared dummy record; without
	/// one, the current number is reloaded.
	/// </summary>
	void Event_ResetGameState(GameState.Mode mode) {
		m_step = emStep.Invalid;
		m_update = null;
		m_timer = -1.0f;
		m_stage = -1;
		m_isGetStar3 = false;
		AllClear();

		if(GameState.IsRetry && GameState.GetGameMode() == GameState.GameMode.Mission) {
			// ミッション設定
			{
				if(GameState.GetRetrySetting() >= 0) {
					/* 再挑戦の場合はRetrySettingに格納されたDataMission番号を使用する */
					int nRetrySetting = GameState.GetRetrySetting();
					SetNumber(nRetrySetting);
					m_serverData = ServerInterface.MissionState.GetMissionData(nRetrySetting);
					if(m_serverData == null) {
						m_serverData = m_dummyData;
						m_serverData.missionId = nRetrySetting;
					}
				}else{
					SetNumber(m_missionNo);
				}
			}
		}
	}

    /// <summary>
    /// Ignored when idle or already failed, so a condition failure is never turned into a death.
    /// Clearing the handler stops evaluation.
    /// </summary>
    void Event_OnSonicNearDeath()
    {
        // 敗北確定
        if (IsBusy && !IsFailed)
        {
            m_step = emStep.Death;
            m_update = null;
        }
    }

    void Event_OnSonicDeath() {
        Event_OnSonicNearDeath();
    }

    /// <summary>
    /// Easy springs lower the difficulty by one and Hard springs raise it by one. The float is
    /// truncated to an int first, so 2.5 after a Hard spring becomes 3.
    /// </summary>
    void Event_OnSpringStart(SpringTV.Type springType) {
        int difficulty = (int)m_difficulty;
        if (springType == SpringTV.Type.Easy) { 
            difficulty--;
        } else if (springType == SpringTV.Type.Hard) {
            difficulty++;
        }
        m_difficulty = difficulty;
    }

    /// <summary>
    /// Sets the step back to Busy and resumes per-frame evaluation.
    /// </summary>
    void Event_OnSonicResurrection()
    {
        m_step = emStep.Busy;
        m_update = UpdateBusy;
    }

	#endregion

    ServerMissionData m_dummyData = null;
}
