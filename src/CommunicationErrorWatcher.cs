/*
 * Watches network requests and asset bundle downloads, folds their failures into error flags,
 * shows one error dialog and, once its button is pressed, runs recovery: a game or login reset, a
 * re-login, a required-data reload and retries of failed requests. Each frame Update polls
 * m_watchList through UpdateWatchList, and CheckWatchListState merges new flags into m_errorState,
 * moves the watched items to m_reloadList and starts Coroutine_PreWaiting to show the dialog. The
 * button sets m_executing and starts Coroutine_BeginTreatment. Polling pauses until that coroutine
 * clears m_executing and m_errorState, and event methods set the flags it waits on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通信エラーを監視し、表示する
/// GAME領域のシーンにのみ存在し、GAMEシーンロード（メニューシーン生成時）に動作が開始します。
/// 
/// GAMEシーンが存在しない状態から起動し通信エラーが有る場合、
/// ServerLogin（オープニング）シーンにて表示するエラー画面を表示すると同時に、
/// 良い状況への流れで必要なシーンの暗転並びにロード管理を行います。
/// 
/// 稼働状況としてはGAMEシーンへの切り替え中にも表示可能ですが、
/// その場合はメニューの見た目がおかしな仕様になります。（MenuInstanceで生成されない為）
/// </summary>
public class CommunicationErrorWatcher : MonoBehaviour
{
	/// <summary>
	/// Flags are combined with | inside one value. NONE is the bit 0x0001, not zero, so every state
	/// built from it keeps that bit: NONE | MAINTENANCE is 0x0003, which no longer equals NONE, and
	/// ErrorOccurring and CheckWatchListState detect an error through that inequality.
	/// </summary>
	[FlagsAttribute]
	enum flErrorState : int {
		NONE						= 0x0001,
		MAINTENANCE					= 0x0002,
		FAILED_MULTIPLE_LOGIN		= 0x0004,
		FAILED_CHANGE_ACCOUNT		= 0x0008,
		FAILED_LOGIN_FLOW			= 0x0010,
		FAILED_LOAD_REQUIRED_DATA	= 0x0020,
		FAILED						= 0x0040,
		RELOADABLE_FAILED			= 0x0080,
		NOACCESS_TIMEOUT			= 0x0100,
		NOT_REACHABILITY			= 0x0200,
		REQUEST_RESET				= 0x0400,
		FAILED_LOGIN_INNER			= 0x0800,
		FAILED_VERSION_UPDATE		= 0x1000,
		SERVICE_STOP                = 0x2000,
	}

	/// <summary>
	/// Holds the notice and waiting panels, the message label, the three buttons with their trigger
	/// callbacks, and the GuiTrigger that reports Transition and Idling.
	/// </summary>
	[SerializeField]
	ErrorDialogProperties m_dialogProperties;

	/// <summary>
	/// Set by BeginWatch and cleared by EndWatch; while it is false, Update does nothing and
	/// AddWatchList ignores new entries.
	/// </summary>
	bool			m_watching;
	/// <summary>
	/// True from the press of an error-dialog button until Coroutine_BeginTreatment finishes; while
	/// it is set, UpdateWatchList and CheckWatchListState return early, so no new error cycle
	/// starts.
	/// </summary>
	bool			m_executing;

	/// <summary>
	/// Mixes Belletra.NetBase, Belletra.AssetBundleRequest and boxed flErrorState values; the boxed
	/// flags are errors raised inside this class, and the next poll removes them.
	/// </summary>
	List<object>	m_watchList;
	/// <summary>
	/// Items moved out of m_watchList when an error is reported; Coroutine_BeginTreatment retries
	/// the ones that have not succeeded and then clears the list.
	/// </summary>
	List<object>	m_reloadList;
	/// <summary>
	/// Scratch list that lets entries be removed from m_watchList after its foreach ends; removing
	/// inside the foreach would make the enumerator throw.
	/// </summary>
	List<object>	m_removeWatchList;

	/// <summary>
	/// Flags of the error being handled, accumulated across polls until Coroutine_BeginTreatment
	/// resets them to NONE.
	/// </summary>
	flErrorState	m_errorState;

	// ServerRequest関連
	bool	m_isFinishedRequest;

	// LoginFlow関連
	bool	m_isSuccessedLoginFlow;
	/// <summary>
	/// Awake sets both login-flow flags to true, so EndLoginFlow ignores an end that arrives
	/// without a matching BeginLoginFlow.
	/// </summary>
	bool	m_isFinishedLoginFlow;

	// LoadRequiredData関連
	bool	m_isFinishedLoadRequiredData;
	/// <summary>
	/// Force flag and target of a failed required-data load; they are kept only when the failure
	/// comes after a successful login flow, and BeginLoadRequiredData passes them back on retry.
	/// </summary>
	bool	 m_isForceLoadRequiredData;
	MenuLoadRequiredData.emTarget m_loadRequiredDataTarget;

	// Dialog関連
	bool	m_isValidBlock;
	/// <summary>
	/// Set by UpdateWatchList when a request is waiting for reset; each pass that gets past the
	/// empty-list and m_executing checks recomputes it, so it reflects only the latest such pass.
	/// </summary>
	bool	m_isWaitReset;
	/// <summary>
	/// Set during a timeout re-login when the login failure was internal;
	/// Event_ServerLogin_Succeeded clears it, which ends that wait in Coroutine_BeginTreatment.
	/// </summary>
	bool	m_isLoginWait;

	// Message
	string	m_maintenanceMessage = string.Empty;

	/// <summary>
	/// Reused argument array for the LoadRequiredData event, filled again by each
	/// BeginLoadRequiredData call.
	/// </summary>
	object[] m_tempParams_3 = new object[3];

	/// <summary>
	/// Set in Awake; if several instances wake, the last one wins.
	/// </summary>
	static CommunicationErrorWatcher s_instance = null;

	public static CommunicationErrorWatcher Instance { get { return s_instance; } }


	/// <summary>
	/// 監視を開始します
	/// </summary>
	public void BeginWatch()
	{
		// Awake calls this, so watching is on from the first frame.
		m_watching = true;

		RegistWatchEvents();
	}

	/// <summary>
	/// 監視を終了します
	/// </summary>
	public void EndWatch()
	{
		// Stops polling and unregisters the same event names; entries already in m_watchList stay
		// there.
		m_watching = false;

		UnregistWatchEvents();
	}

	/// <summary>
	/// エラーが発生中かチェックします
	/// </summary>
	public bool ErrorOccurring()
	{
		// Compares with NONE rather than zero because NONE is the 0x0001 bit; any added flag makes
		// the state differ from it.
		return flErrorState.NONE != m_errorState;
	}

	/// <summary>
	/// 通信系の管理オブジェクトを登録し監視します
	/// </summary>
	public void AddWatchList(Belletra.NetBase net)
	{
		// Nothing is tracked while watching is off, and the caller gets no sign that the entry was
		// dropped.
		if (!m_watching)
		{
			return;
		}

		int count = m_watchList.Count;
		for (int i = 0; i < count; ++i)
		{
			// Duplicates are found by ToString(), so two distinct objects that print the same text
			// count as one, and only the first stays watched.
			if (m_watchList[i] is Belletra.NetBase)
			{
				Belletra.NetBase target = (Belletra.NetBase)m_watchList[i];
				string name = net.ToString();

				if (target.ToString() == name)
				{
					// 既に登録済み
					return;
				}
			}
		}

		// 新規登録
		m_watchList.Add(net);
	}

	/// <summary>
	/// アセットバンドルリクエストを登録し監視します
	/// </summary>
	public void AddWatchList(Belletra.AssetBundleRequest req)
	{
		if (!m_watching)
		{
			return;
		}

		int count = m_watchList.Count;
		for (int i = 0; i < count; ++i)
		{
			// Duplicates are matched by path alone, so a second request for a path already watched
			// is not added.
			if (m_watchList[i] is Belletra.AssetBundleRequest)
			{
				Belletra.AssetBundleRequest target = (Belletra.AssetBundleRequest)m_watchList[i];
				string path = req.path;

				if (target.path == path)
				{
					// 既に登録済み
					return;
				}
			}
		}

		// 新規登録
		m_watchList.Add(req);
	}

	/// <summary>
	/// 通知ダイアログを表示します
	/// </summary>
	public void DisplayNoticeDialog(string message, bool enableOk, bool enableHome, bool enableReload, System.Action triggerEvent)
	{
		// Shows the notice panel and hides the waiting panel; DisplayWaitDialog swaps them the
		// other way.
		m_dialogProperties.noticeObject.SetActive(true);
		m_dialogProperties.waitingObject.SetActive(false);

		// テキスト変更
		m_dialogProperties.messageLabel.text = message;

		// ボタン管理
		m_dialogProperties.okButton.SetActive(enableOk);
		m_dialogProperties.homeButton.SetActive(enableHome);
		m_dialogProperties.reloadButton.SetActive(enableReload);

		// The same callback goes to every enabled button; a hidden button keeps whatever trigger
		// it had before.
		if (enableOk)
		{
			m_dialogProperties.okBtnTrigger = triggerEvent;
		}

		if (enableHome)
		{
			m_dialogProperties.homeBtnTrigger = triggerEvent;
		}

		if (enableReload)
		{
			m_dialogProperties.reloadBtnTrigger = triggerEvent;
		}

		// ダイアログ表示
		ShowDialog();
	}

	/// <summary>
	/// 通知ダイアログを閉じます
	/// </summary>
	public void HideNoticeDialog()
	{
		// ダイアログ非表示
		HideDialog();
	}

	/// <summary>
	/// ダイアログが遷移中か
	/// </summary>
	public bool IsTransitioning()
	{
		return m_dialogProperties.guiTrigger.Transition;
	}

	/// <summary>
	/// ダイアログがアイドル中か
	/// </summary>
	public bool IsIdling()
	{
		return m_dialogProperties.guiTrigger.Idling;
	}

	/// <summary>
	/// ログインのリセットが必要か
	/// </summary>
	public bool IsWaitReset {
		get {
			return m_isWaitReset;
		}
	}


	void Awake()
	{
		// The singleton is registered and the login and request flags get their idle values before
		// watching starts, so the first poll sees no pending flow.
		s_instance = this;

		m_watching = false;
		m_watchList = new List<object>(10);
		m_reloadList = new List<object>(10);
		m_removeWatchList = new List<object>(10);

		m_errorState = flErrorState.NONE;

		m_isFinishedRequest = true;

		m_isSuccessedLoginFlow = true;
		m_isFinishedLoginFlow = true;

		m_isWaitReset = false;

		// Instance is this object here, so this call turns on watching and event registration
		// right away.
		Instance.BeginWatch();
	}

	void Update()
	{
		if(!m_watching)
		{
			return;
		}

		// Detection runs first; CheckWatchListState ignores the result when it is NONE or while
		// recovery runs.
		flErrorState newState = UpdateWatchList();
		CheckWatchListState(newState);
	}

	// 監視リストを更新
	flErrorState UpdateWatchList()
	{
		// An empty list or a running recovery reports NONE, and in both cases m_isWaitReset keeps
		// its last value.
		if (0 >= m_watchList.Count)
		{
			return flErrorState.NONE;
		}

		if (m_executing)
		{
			// 処理中は更新しない
			return flErrorState.NONE;
		}

		flErrorState newState = flErrorState.NONE;
		m_isWaitReset = false;

		foreach (object target in m_watchList)
		{
			// Flags queued by EndLoginFlow or EndLoadRequiredData are merged and dropped after
			// this pass, so each one raises its error once.
			if (target is flErrorState)
			{
				// ErrorWatcher内で指定したエラーを処理
				newState = (newState | (flErrorState)target);
				m_removeWatchList.Add(target);
			}
			else if (target is Belletra.NetBase)
			{
				Belletra.NetBase net = (Belletra.NetBase)target;

				// Maintenance entries stay in the list, so the flag is reported again on every
				// pass until CheckWatchListState moves them out.
				if (net.IsMaintenance())
				{
					// メンテ状態のエラー
					newState |= flErrorState.MAINTENANCE;
					m_maintenanceMessage = net.maintenanceMessage;
				}
				else if(net.IsWaitingReset())
				{
					// A request waiting for reset leaves the list without raising any flag; only
					// IsWaitReset reports it.
					m_removeWatchList.Add(target);
					m_isWaitReset = true;
				}
				else if (net.IsUnavailableFailed())
				{
					// 不通
					if (net.IsMultipleLoginFailed())
					{
						// デュアルログインエラー
						newState |= flErrorState.FAILED_MULTIPLE_LOGIN;
					}
					else if (net.IsNeededLoginFailed())
					{
						// 再ログインが必要なエラー
						newState |= flErrorState.FAILED_LOGIN_FLOW;

						// The version-update flag is added on top of FAILED_LOGIN_FLOW, so both
						// are set; DisplayErrorDialog checks the version flag first.
						if(net.IsNeededVersionUpdate())
						{
							// バージョンアップが必要なエラー
							newState |= flErrorState.FAILED_VERSION_UPDATE;
						}
					}
					else if(net.IsNotReachability())
					{
						// 接続回線が切断
						newState |= flErrorState.NOT_REACHABILITY;
					}
					else if(net.IsNoAccessTimeOut())
					{
						// 接続回線が切断中
						newState |= flErrorState.NOACCESS_TIMEOUT;
					}
					else if(net.IsRequestReset())
					{
						newState |= flErrorState.REQUEST_RESET;
					}
					else if(net.IsServiceStop())
					{
						newState |= flErrorState.SERVICE_STOP;
					}
					else
					{
						// 致命的なエラー($リセット$)
						newState |= flErrorState.FAILED;
					}
					
					// Because login and re-login requests are removed here, CheckWatchListState
					// does not copy them to m_reloadList; other failed requests stay listed and
					// are retried later.
					if(net is Belletra.NetServerLogin || net is Belletra.NetServerReLogin)
					{
						// ログインは回復失敗をチェック対象とする
						m_removeWatchList.Add(target);
					}

				}
				else if (!net.IsExecuting())
				{
					// 正常の終了($再起不要$
					m_removeWatchList.Add(target);
				}
			}
			else if(target is Belletra.AssetBundleRequest)
			{
				// A failed download stays listed and goes to m_reloadList; one that is still
				// running, invalid or retrying also stays, and only a finished valid one is
				// dropped.
				Belletra.AssetBundleRequest req = (Belletra.AssetBundleRequest)target;
				
				if (req.IsFailed())
				{
					// 不正なアセットロード
					newState |= flErrorState.RELOADABLE_FAILED;
				}
				else if (!req.IsInvalid() && !req.IsExecuting() && !req.IsRetry())
				{
					// 正常の終了($再起不要$)
					m_removeWatchList.Add(target);
				}
			}
		}

		{
			// 対象の削除
			int count = m_removeWatchList.Count;
			// Each listed entry is removed once; boxed flags compare by value, so two queued
			// copies of one flag are removed by their two entries.
			for (int i = 0; i < count; ++i)
			{
				object remObj = m_removeWatchList[i];
				m_watchList.Remove(remObj);
			}
			m_removeWatchList.Clear();
		}
		
		return newState;
	}

	// 監視リストの状態をチェック
	void CheckWatchListState(flErrorState newState)
	{
		// newState always carries the NONE bit, so it equals NONE only when no error flag was set.
		if(newState == flErrorState.NONE)
		{
			// エラー未検知
			return;
		}
		else if(m_executing)
		{
			// 処理中は更新しない
			return;
		}
		
		// Each line ORs one flag of newState into m_errorState, and no line clears a bit; for
		// example m_errorState 0x0001 with newState 0x0081 gives 0x0081. Flags set by an earlier
		// pass stay.
		m_errorState |= (m_errorState | (newState & flErrorState.MAINTENANCE));
		m_errorState |= (m_errorState | (newState & flErrorState.FAILED_MULTIPLE_LOGIN));
		m_errorState |= (m_errorState | (newState & flErrorState.FAILED_CHANGE_ACCOUNT));
		m_errorState |= (m_errorState | (newState & flErrorState.FAILED_LOGIN_FLOW));
		m_errorState |= (m_errorState | (newState & flErrorState.FAILED_LOAD_REQUIRED_DATA));
		m_errorState |= (m_errorState | (newState & flErrorState.FAILED));
		m_errorState |= (m_errorState | (newState & flErrorState.RELOADABLE_FAILED));
		m_errorState |= (m_errorState | (newState & flErrorState.NOACCESS_TIMEOUT));
		m_errorState |= (m_errorState | (newState & flErrorState.NOT_REACHABILITY));
		m_errorState |= (m_errorState | (newState & flErrorState.REQUEST_RESET));
		m_errorState |= (m_errorState | (newState & flErrorState.FAILED_LOGIN_INNER));
		m_errorState |= (m_errorState | (newState & flErrorState.FAILED_VERSION_UPDATE));
		m_errorState |= (m_errorState | (newState & flErrorState.SERVICE_STOP));

		{
			// Every watched item moves to m_reloadList, including items still running, and the
			// watch list starts empty for the next cycle.
			foreach (object target in m_watchList)
			{
				m_reloadList.Add(target);
			}
			m_watchList.Clear();
		}

		// The dialog appears only after the login scene and the dialog are both idle.
		StartCoroutine(Coroutine_PreWaiting());
	}

	void GameServerError(ServerInterface.StatusCode statusCode)
	{
	}

	void BeginServerRequest()
	{
		// Cleared before a retried request is sent; Coroutine_BeginTreatment then waits until a
		// success or failure handler calls EndServerRequest.
		m_isFinishedRequest = false;
	}

	void EndServerRequest()
	{
		m_isFinishedRequest = true;
	}

	void BeginLoginFlow()
	{
		// Marks a flow in progress; EndLoginFlow acts only while m_isFinishedLoginFlow is false.
		m_isSuccessedLoginFlow = false;
		m_isFinishedLoginFlow = false;

		// ダイアログが表示されていれば閉じる
		if (!IsIdling())
		{
			HideDialog();
		}
	}

	void EndLoginFlow(bool isSuccess, bool isChanged, bool isInnerError)
	{
		if(m_isFinishedLoginFlow)
		{
			// 終了処理は一度だけ処理
			return;
		}

		// An account change takes precedence, so a failed flow that also changed account queues
		// only FAILED_CHANGE_ACCOUNT.
		if(isChanged)
		{
			// アカウント切り替えエラー
			m_watchList.Insert(0, flErrorState.FAILED_CHANGE_ACCOUNT);
		}
		else if(!isSuccess)
		{
			// ログインフローエラー
			m_watchList.Insert(0, flErrorState.FAILED_LOGIN_FLOW);

			// FAILED_LOGIN_INNER is queued only together with FAILED_LOGIN_FLOW, and
			// Coroutine_BeginTreatment uses it to choose how long to wait for the re-login.
			if(isInnerError)
			{
				// ログインフローエラー
				m_watchList.Insert(0, flErrorState.FAILED_LOGIN_INNER);
			}
		}

		m_isSuccessedLoginFlow = isSuccess;
		m_isFinishedLoginFlow = true;

		// Shows the dialog that BeginLoginFlow hid again when the state holds any flag besides
		// FAILED_LOGIN_FLOW and the NONE bit. 0x0011 masks to 0x0001, which equals NONE, so no
		// dialog appears; 0x0003 stays 0x0003, so the dialog shows.
		if( (m_errorState & (~flErrorState.FAILED_LOGIN_FLOW)) != flErrorState.NONE )
		{
			ShowDialog();
		}
	}
	
	void BeginLoadRequiredData()
	{
		// The parameters are target, force flag and a constant true, in that order; the finished
		// flag is cleared first so the caller's wait loop blocks until EndLoadRequiredData runs.
		m_isFinishedLoadRequiredData = false;

		m_tempParams_3[0] = m_loadRequiredDataTarget;
		m_tempParams_3[1] = m_isForceLoadRequiredData;
		m_tempParams_3[2] = true;

		EventDispatch.GenerateEvent("LoadRequiredData", m_tempParams_3);
	}

	void EndLoadRequiredData(bool isSuccess, bool isForce, MenuLoadRequiredData.emTarget target)
	{
		// Force and target return to their defaults after every load, so a later retry uses other
		// values only if the code below records this load as failed.
		m_isFinishedLoadRequiredData = true;
		m_isForceLoadRequiredData = false;
		m_loadRequiredDataTarget = MenuLoadRequiredData.emTarget.All;

		// A failure is queued only after a finished, successful login flow; a failure during a
		// failed or running login flow is not queued.
		if(m_isFinishedLoginFlow && m_isSuccessedLoginFlow && !isSuccess)
		{
			m_isForceLoadRequiredData = isForce;
			m_loadRequiredDataTarget = target;

			// 必要データの読み込みに失敗
			m_watchList.Add(flErrorState.FAILED_LOAD_REQUIRED_DATA);
		}
	}
	

	/// <summary>
	/// Picks one message and button set from m_errorState by fixed priority: maintenance, service
	/// stop, reset request, multiple login, account change, version update, login flow, fatal
	/// failure, access timeout, then the reloadable group. With 0x0141 (FAILED, NOACCESS_TIMEOUT
	/// and NONE) the fatal branch wins and shows the reset message with only the home button.
	/// </summary>
	void DisplayErrorDialog(flErrorState state)
	{
		// 表示するメッセージ
		string message = string.Empty;

		// ボタンを表示するかどうか
		bool isDisplayOk = false;
		bool isDisplayHome = false;
		bool isDisplayReload = false;

		// Whichever button is shown runs this action, which sets m_executing to pause polling and
		// starts the recovery.
		System.Action action = () =>
		{
			m_executing = true;
			StartCoroutine(Coroutine_BeginTreatment());
		};

		// メッセージの設定
		if ((m_errorState & flErrorState.MAINTENANCE) == flErrorState.MAINTENANCE)
		{
			// メンテナンスエラー
			if (m_maintenanceMessage != string.Empty)
			{
				// The server's maintenance text is used first; the localized default is used when
				// that text is empty.
				message = m_maintenanceMessage;
			}
			else
			{
				message = LanguageStrings.First.GetString("MAINTENANCE");
			}

			isDisplayOk = true;
			isDisplayHome = false;
			isDisplayReload = false;
		}
		else if ((m_errorState & flErrorState.SERVICE_STOP) == flErrorState.SERVICE_STOP)
		{
			// サービス終了エラー
			message = LanguageStrings.First.GetString("GAME_SERVICE_END_ERROR");

			isDisplayOk = true;
			isDisplayHome = false;
			isDisplayReload = false;
		}
		else if ((m_errorState & flErrorState.REQUEST_RESET) == flErrorState.REQUEST_RESET)
		{
			// 通信タイムアウトエラー
			message = LanguageStrings.First.GetString("ERROR_TIMEOVER");

			isDisplayOk = true;
			isDisplayHome = false;
			isDisplayReload = false;
		}
		else if ((m_errorState & flErrorState.FAILED_MULTIPLE_LOGIN) == flErrorState.FAILED_MULTIPLE_LOGIN)
		{
			// デュアルログインエラー
			message = LanguageStrings.First.GetString("ERROR_ACCOUNT");

			isDisplayOk = true;
			isDisplayHome = false;
			isDisplayReload = false;
		}
		else if ((m_errorState & flErrorState.FAILED_CHANGE_ACCOUNT) == flErrorState.FAILED_CHANGE_ACCOUNT)
		{
			// アカウント切り替えエラー
			message = LanguageStrings.First.GetString("ERROR_ACCOUNT_CHANGE");

			isDisplayOk = true;
			isDisplayHome = false;
			isDisplayReload = false;
		}
		else if ((m_errorState & flErrorState.FAILED_VERSION_UPDATE) == flErrorState.FAILED_VERSION_UPDATE)
		{
			// バージョンアップが必要なエラー
			message = LanguageStrings.First.GetString("ERROR_VERSION_UPDATE");

			// From here the buttons differ: version update, login flow and the reloadable group
			// offer only reload, and the fatal error offers only home.
			isDisplayOk = false;
			isDisplayHome = false;
			isDisplayReload = true;
		}
		else if ((m_errorState & flErrorState.FAILED_LOGIN_FLOW) == flErrorState.FAILED_LOGIN_FLOW)
		{
			// 再ログインが必要なエラー
			message = LanguageStrings.First.GetString("ERROR_RELOAD");

			isDisplayOk = false;
			isDisplayHome = false;
			isDisplayReload = true;
		}
		else if ((m_errorState & flErrorState.FAILED) == flErrorState.FAILED)
		{
			// 致命的なエラー($リセット$)
			message = LanguageStrings.First.GetString("ERROR_RESET");

			isDisplayOk = false;
			isDisplayHome = true;
			isDisplayReload = false;
		}
		else if ((m_errorState & flErrorState.NOACCESS_TIMEOUT) == flErrorState.NOACCESS_TIMEOUT)
		{
			// 通信タイムアウトエラー
			message = LanguageStrings.First.GetString("ERROR_TIMEOVER");

			isDisplayOk = true;
			isDisplayHome = false;
			isDisplayReload = false;
		}
		else if ((m_errorState & flErrorState.FAILED_LOAD_REQUIRED_DATA) == flErrorState.FAILED_LOAD_REQUIRED_DATA ||
				 (m_errorState & flErrorState.NOT_REACHABILITY) == flErrorState.NOT_REACHABILITY ||
				 (m_errorState & flErrorState.RELOADABLE_FAILED) == flErrorState.RELOADABLE_FAILED)
		{
			// エラー($再取得可能$)
			message = LanguageStrings.First.GetString("ERROR_RELOAD");
			
			isDisplayOk = false;
			isDisplayHome = false;
			isDisplayReload = true;
		}

		// ダイアログの表示
		DisplayNoticeDialog(message, isDisplayOk, isDisplayHome, isDisplayReload, action);
	}

	void DisplayWaitDialog()
	{
		// Swaps to the waiting panel; if the dialog is already up, ShowDialog does nothing and
		// only the panel swap takes effect.
		m_dialogProperties.noticeObject.SetActive(false);
		m_dialogProperties.waitingObject.SetActive(true);

		// ダイアログの表示
		ShowDialog();
	}

	void ShowDialog()
	{
		// Only an idle dialog is shown, so repeated calls while it is visible neither reopen it
		// nor start a second watch coroutine.
		if (IsIdling())
		{
			m_dialogProperties.guiTrigger.Show(true);

			StartCoroutine(Coroutine_WatchDialog());
		}
	}

	void HideDialog()
	{
		if (!IsIdling())
		{
			m_dialogProperties.guiTrigger.Hide(true);
		}
	}

	void ButtonBlock(bool isValidBlock)
	{
		// The Error block mode is switched only when the requested state changes, so each
		// ButtonBlockOn is matched by one ButtonBlockOff.
		if (m_isValidBlock == isValidBlock)
		{
			return;
		}

		if (isValidBlock)
		{
			GuiTrigger.ButtonBlockOn(GuiTrigger.eButtonBlockMode.Error);
		}
		else
		{
			GuiTrigger.ButtonBlockOff(GuiTrigger.eButtonBlockMode.Error);
		}

		m_isValidBlock = isValidBlock;
	}

	IEnumerator Coroutine_WatchDialog()
	{
		// Buttons stay blocked in Error mode from the moment the dialog opens until it is idle
		// again.
		ButtonBlock(true);

		while (!IsIdling())
		{
			yield return null;
		}

		ButtonBlock(false);
	}


	/// <summary>
	/// Waits for the login scene first and then for the dialog; the dialog is built from
	/// m_errorState as it is at that moment, so flags merged during the wait are included.
	/// </summary>
	IEnumerator Coroutine_PreWaiting()
	{
		// エラー処理開始の事前待機

		// ログインシーンのアイドルを確認
		while (!MenuServerLogin.IsIdling()) { yield return null; }

		// ダイアログのアイドルを確認
		while (!IsIdling()) { yield return null; }

		// エラーダイアログを表示
		DisplayErrorDialog(m_errorState);
	}

	/// <summary>
	/// Runs the recovery for m_errorState in stages, each waiting on flags that the event methods
	/// set. It performs a game or login reset, or else a fatal-state menu reset, a re-login, a
	/// required-data reload and retries of failed requests. It then closes the dialog and clears
	/// m_executing and m_errorState.
	/// </summary>
	IEnumerator Coroutine_BeginTreatment()
	{
		// エラー終了処理

		// メニューのフェードアウトと、
		// ダイアログのフェードアウト(ダイアログ閉じる)の同時実行を防ぐため、１フレーム待つ
		yield return null;
		
		// メニューの表示
		//------------------------------------------

		if((m_errorState & flErrorState.MAINTENANCE) == flErrorState.MAINTENANCE   ||
		   (m_errorState & flErrorState.FAILED_CHANGE_ACCOUNT) == flErrorState.FAILED_CHANGE_ACCOUNT ||
		   (m_errorState & flErrorState.FAILED_MULTIPLE_LOGIN) == flErrorState.FAILED_MULTIPLE_LOGIN ||
		   (m_errorState & flErrorState.REQUEST_RESET) == flErrorState.REQUEST_RESET ||
		   (m_errorState & flErrorState.SERVICE_STOP) == flErrorState.SERVICE_STOP )
		{
			// The single & evaluates MenuServerLogin.IsInReset() even when the login flow
			// succeeded; the login-reset screen is used only when the flow failed and login is in
			// reset, and otherwise a game reset is requested.
			if(!m_isSuccessedLoginFlow & MenuServerLogin.IsInReset())
			{
				// ログインリセット中
				DialogStack.HideAllDialogs();

				MenuServerLogin.Show(MenuServerLogin.Mode.RESET);
			}
			else
			{
				// ゲームリセットが必要
				EventDispatch.GenerateEvent("RequestGameReset");
			}
		}
		else
		{
			// 致命的なエラー状態
			if ((m_errorState & flErrorState.FAILED) == flErrorState.FAILED)
			{
				// データの配布が完了していないと、タイトルに戻る
				if (MenuFirstStart.IsComplete() && ServerInterface.NoticeInfo.IsAllChecked())
				{
					// Without a finished first start and checked notices this reset is skipped,
					// and the later stages still run.
					DialogStack.HideAllDialogs();
					GameState.RequestReset(GameState.Mode.Menu);
				}
			}

			// ログインフローエラー
			if( 	!m_isSuccessedLoginFlow 							||
				((m_errorState & flErrorState.FAILED_LOGIN_FLOW) 		== flErrorState.FAILED_LOGIN_FLOW) 		||
				((m_errorState & flErrorState.NOACCESS_TIMEOUT) 		== flErrorState.NOACCESS_TIMEOUT)  )
			{
				// ログイン フロー 開始処理-----

				do
				{
					// Hide is called only outside a transition and is retried each frame until the
					// dialog is idle, so the login screen opens after the dialog has closed.
					if (!IsTransitioning()){ HideDialog(); }
					yield return null;
				}
				while (!IsIdling());

				// Decides whether to wait for the login flow to finish or only to wait while
				// m_isLoginWait stays set.
				bool isLoginInner = ((m_errorState & flErrorState.FAILED_LOGIN_INNER) == flErrorState.FAILED_LOGIN_INNER);

				// A timeout alone resumes the login screen; a failed flow or FAILED_LOGIN_FLOW
				// switches to TIMEOUT mode and resets the social platform login first.
				MenuServerLogin.Mode loginMode = MenuServerLogin.Mode.RESUME;

				if(!m_isSuccessedLoginFlow || 
					((m_errorState & flErrorState.FAILED_LOGIN_FLOW) 		== flErrorState.FAILED_LOGIN_FLOW) )
				{
					// ログインフロー処理
					loginMode = MenuServerLogin.Mode.TIMEOUT;
					SocialPlatform.ResetLogin();
					// The wait on m_isLoginWait is armed only for an internal failure.
					m_isLoginWait = isLoginInner;
				}

				MenuServerLogin.Show(loginMode);

				// ログインフローエラー以外
				if(!isLoginInner)
				{
					// ログインフロー終了待ち
					do{ yield return null; }
					while( !m_isFinishedLoginFlow );
				}
				else
				{
					// For an internal failure the loop ends when the flow finishes or when
					// Event_ServerLogin_Succeeded clears m_isLoginWait, whichever comes first.
					do
					{
						yield return null;
					}
					// 終了待ちをするログインフローエラーは
					// 終了待ちが必要なケースのみ終了待ちをします
					while (m_isLoginWait && !m_isFinishedLoginFlow);
				}


				// ログイン フロー 終了処理-----
			}

			// 必要データの読み込みフローエラー
			if ((m_errorState & flErrorState.FAILED_LOAD_REQUIRED_DATA) == flErrorState.FAILED_LOAD_REQUIRED_DATA)
			{
				// 必要データ読み込みフロー 開始処理-----

				// 必要データの読み込み
				BeginLoadRequiredData();

				// 必要データの読み込みフロー　終了待ち
				do { yield return null; }
				while (!m_isFinishedLoadRequiredData);

				// 必要データ読み込みフロー 終了処理-----
			}

			// リセットエラー以外
			if((m_errorState & flErrorState.FAILED) 			!= flErrorState.FAILED)
			{
				// 失敗リクエストの再チェック & 再取得

				DisplayWaitDialog();

				// UpdateWatchList returns NONE while m_executing is set, so nothing is added to
				// m_reloadList and this foreach stays valid across its yields.
				foreach (object obj in m_reloadList)
				{
					// Waits at least one frame and then until the waiting dialog has left idle.
					do { yield return null; }
					while (IsIdling());

					if (obj is Belletra.NetBase)
					{
						Belletra.NetBase net = obj as Belletra.NetBase;

						if (net.IsSucceeded())
						{
							continue;
						}

						// Resends the same request and waits until a success or failure handler
						// calls EndServerRequest.
						ReloadServerRequest(net);

						do
						{
							yield return null;
						}
						while (!m_isFinishedRequest);

					}
					else if(obj is Belletra.AssetBundleRequest)
					{
						Belletra.AssetBundleRequest req = obj as Belletra.AssetBundleRequest;

						if (req.IsSucceeded())
						{
							continue;
						}

						// Downloads the same path again with the original parameters and
						// callbacks. The new request is watched, so if it fails it raises
						// RELOADABLE_FAILED in a new cycle once m_executing is cleared.
						Belletra.AssetBundleRequest newReq = Belletra.AssetBundleManager.Instance.Request(req.path, req.savePath, req.version, req.type, req.didSuccess, req.didFailure, req.useCache, req.enableStoreStorage, req.enableOverWrite);

						AddWatchList(newReq);

						// Waits for the new download to succeed or fail, not for the dialog.
						do
						{
							yield return null;
						} while (!(newReq.IsSucceeded() || newReq.IsFailed()));
					}
				}
				// 再リクエスト完了
			}
		}

		// ダイアログの非表示
		do 
		{
			// This is the same close loop used before the re-login, and m_executing stays set
			// until the dialog is idle.
			if (!IsTransitioning()) { HideDialog(); }
			yield return null;
		}
		while (!IsIdling());

		// All three resets happen in one frame, so the next Update polls with a clear state and
		// picks up entries queued during recovery.
		m_reloadList.Clear();

		// 処理中フラグを下げます
		m_executing = false;

		// エラー情報をクリア
		m_errorState = flErrorState.NONE;
	}

	#region Event
	//-------------------------------
	// イベントに対する応答メソッド
	//-------------------------------
	readonly string[] s_watchEventName =
	{
		// サーバーリクエスト : 成功
		"ServerLogin_Succeeded",
		"ServerReLogin_Succeeded",
		"ServerGetNoticeInfo_Succeeded",
		"ServerGetVersionData_Succeeded",
		"ServerRetrievePlayerState_Succeeded",
		"ServerSetTutorialComplete_Succeeded",
		"ServerSetNickname_Succeeded",
		"ServerSetBirth_Succeeded",
		"ServerGetTitleList_Succeeded",
		"ServerSetTitle_Succeeded",
		"ServerGetTransferData_Succeeded",
		"ServerSetTransferPassword_Succeeded",
		"ServerAccountTransfer_Succeeded",
		"ServerChkAgreementNotice_Succeeded",
		"ServerContinue_Succeeded",
		"ServerGetMapData_Succeeded",
		"ServerMissionStart_Succeeded",
		"ServerMissionPostResult_Succeeded",
		"ServerGetHirobaData_Succeeded",
		"ServerMultiStart_Succeeded",
		"ServerPostMultiResults_Succeeded",
		"ServerChkHirobaEnd_Succeeded",
		"ServerGetEventData_Succeeded",
		"ServerEventStart_Succeeded",
		"ServerEventPostResult_Succeeded",
		"ServerGetGameItemList_Succeeded",
		"ServerUnlockCharacter_Succeeded",
		"ServerSkillLvUp_Succeeded",
		"ServerGetLeaderboardEntries_Succeeded",
		"ServerGetMessageList_Succeeded",
		"ServerUpdateMessage_Succeeded",
		"ServerCheckPurchase_Succeeded",
		"ServerPurchase_Succeeded",
		"ServerGetRedStarExchangeList_Succeeded",
		"ServerRedStarExchange_Succeeded",
		"ServerGetAgreementData_Succeeded",

		// サーバーリクエスト : 失敗
		"ServerLogin_Failed",
		"ServerReLogin_Failed",
		"ServerGetNoticeInfo_Failed",
		"ServerGetVersionData_Failed",
		"ServerRetrievePlayerState_Failed",
		"ServerSetTutorialComplete_Failed",
		"ServerSetNickname_Failed",
		"ServerSetBirth_Failed",
		"ServerGetTitleList_Failed",
		"ServerSetTitle_Failed",
		"ServerGetTransferData_Failed",
		"ServerSetTransferPassword_Failed",
		"ServerAccountTransfer_Failed",
		"ServerChkAgreementNotice_Failed",
		"ServerContinue_Failed",
		"ServerGetMapData_Failed",
		"ServerMissionStart_Failed",
		"ServerMissionPostResult_Failed",
		"ServerGetHirobaData_Failed",
		"ServerMultiStart_Failed",
		"ServerPostMultiResults_Failed",
		"ServerChkHirobaEnd_Failed",
		"ServerGetEventData_Failed",
		"ServerEventStart_Failed",
		"ServerEventPostResult_Failed",
		"ServerGetGameItemList_Failed",
		"ServerUnlockCharacter_Failed",
		"ServerSkillLvUp_Failed",
		"ServerGetLeaderboardEntries_Failed",
		"ServerGetMessageList_Failed",
		"ServerUpdateMessage_Failed",
		"ServerCheckPurchase_Failed",
		"ServerPurchase_Failed",
		"ServerGetRedStarExchangeList_Failed",
		"ServerRedStarExchange_Failed",
		"ServerGetAgreementData_Failed",

		// ログインフロー
		"OnBeginLoginFlow",
		"OnEndLoginFlow",

		// 必要データの読み込み
		"OnFinishedLoadingRequiredData",
	};

	/// <summary>
	/// Registers this object under every name in s_watchEventName; the methods below carry those
	/// names prefixed with Event_.
	/// </summary>
	void RegistWatchEvents()
	{
		for (int i = 0; i < s_watchEventName.Length; i++)
		{
			EventDispatch.RegisterInterest(s_watchEventName[i], this);
		}
	}

	/// <summary>
	/// Uses the same list, so registration and removal stay symmetric.
	/// </summary>
	void UnregistWatchEvents()
	{
		for (int i = 0; i < s_watchEventName.Length; i++)
		{
			EventDispatch.UnregisterInterest(s_watchEventName[i], this);
		}
	}

	/// <summary>
	/// Success handlers end the pending retry wait through EndServerRequest, and their payload
	/// arguments are not read.
	/// </summary>
	void Event_ServerLogin_Succeeded()
	{
		// [ログインリクエスト]

		EndServerRequest();
		// Clearing this ends the internal-failure wait in Coroutine_BeginTreatment; no other
		// success handler touches it.
		m_isLoginWait = false;
	}
	void Event_ServerReLogin_Succeeded()
	{
		// [再ログインリクエスト]

		EndServerRequest();
	}

	void Event_ServerGetNoticeInfo_Succeeded ()
	{
		// [お知らせ情報取得リクエスト]

		EndServerRequest();
	}

	void Event_ServerGetVersionData_Succeeded ()
	{
		// [バージョン情報取得リクエスト]

		EndServerRequest();
	}
	void Event_ServerRetrievePlayerState_Succeeded(ServerPlayerState playerState)
	{
		// [プレイヤーステートリクエスト]

		EndServerRequest();
	}

	void Event_ServerSetTutorialComplete_Succeeded ()
	{
		// [チュートリアル完了リクエスト]

		EndServerRequest();
	}

	void Event_ServerSetNickname_Succeeded ()
	{
		// [ニックネーム設定リクエスト]

		EndServerRequest();
	}

	void Event_ServerSetBirth_Succeeded ()
	{
		// [生年月日設定リクエスト]

		EndServerRequest();
	}

	void Event_ServerGetTitleList_Succeeded (List<ServerTitleData> titleList)
	{
		// [称号リスト 取得リクエスト]

		EndServerRequest();
	}

	void Event_ServerSetTitle_Succeeded ()
	{
		// [称号設定リクエスト]

		EndServerRequest();
	}

	void Event_ServerGetTransferData_Succeeded (string code)
	{
		// [引き継ぎデータ取得リクエスト]

		EndServerRequest();
	}

	void Event_ServerSetTransferPassword_Succeeded ()
	{
		// [引き継ぎパスワード登録リクエスト]

		EndServerRequest();
	}

	void Event_ServerAccountTransfer_Succeeded (string loginId)
	{
		// [アカウント引き継ぎリクエスト]
		
		EndServerRequest();
	}

	void Event_ServerChkAgreementNotice_Succeeded ()
	{
		// [お約束通知確認リクエスト]

		EndServerRequest();
	}

	void Event_ServerContinue_Succeeded (ServerPlayerState playerState)
	{
		// [ゲームコンティニューリクエスト]

		EndServerRequest();
	}

	void Event_ServerGetMapData_Succeeded (ServerMissionMapData mapData)
	{
		// [マップデータ取得リクエスト]

		EndServerRequest();
	}

	void Event_ServerMissionStart_Succeeded (ServerPlayerState playerState)
	{
		// [ミッション開始リクエスト]

		EndServerRequest();
	}

	void Event_ServerMissionPostResult_Succeeded (ServerPlayerState playerState, int releaseCharacterId, int bestScore, List<ServerMissionIncentiveData> incentiveList, int nextMissionId)
	{
		// [ミッションリザルトポストリクエスト]

		EndServerRequest();
	}

	void Event_ServerGetHirobaData_Succeeded (ServerHirobaData hirobaData)
	{
		// [広場情報取得リクエスト]

		EndServerRequest();
	}

	void Event_ServerMultiStart_Succeeded ()
	{
		// [マルチプレイ開始リクエスト]

		EndServerRequest();
	}

	void Event_ServerPostMultiResults_Succeeded (ServerPlayerState playerState, ServerHirobaData hirobaData, ServerItemState incentiveData)
	{
		// [マルチプレイ結果送信リクエスト]

		EndServerRequest();
	}

	void Event_ServerChkHirobaEnd_Succeeded (List<ServerMultiPlayRankingIncentive> incentiveList)
	{
		// [マルチプレイ終了チェックリクエスト]

		EndServerRequest();
	}
	void Event_ServerGetEventData_Succeeded (ServerEventData eventData, string myselfUserId, List<ServerEventEntry> eventEntry)
	{
		// [イベント情報取得リクエスト]

		EndServerRequest();
	}

	void Event_ServerEventStart_Succeeded (ServerPlayerState playerState)
	{
		// [イベント開始リクエスト]

		EndServerRequest();
	}

	void Event_ServerEventPostResult_Succeeded (ServerPlayerState playerState, List<int> titleIdList)
	{
		// [イベント終了リクエスト]

		EndServerRequest();
	}
	
	void Event_ServerGetGameItemList_Succeeded (List<ServerGameItemData> gameItemList)
	{
		// [所持ゲームアイテムリスト取得リクエスト]

		EndServerRequest();
	}	

	void Event_ServerUnlockCharacter_Succeeded (ServerPlayerState playerState)
	{
		// [キャラクターアンロックリクエスト]

		EndServerRequest();
	}

	void Event_ServerSkillLvUp_Succeeded (ServerPlayerState playerState)
	{
		// [スキルレベルアップリクエスト]

		EndServerRequest();
	}
	
	void Event_ServerGetLeaderboardEntries_Succeeded (string myselfUserId, List<ServerEventEntry> eventList)
	{
		// [ランキング情報取得リクエスト]

		EndServerRequest();
	}
	
	void Event_ServerGetMessageList_Succeeded (List<ServerMessageEntry> messageEntries, List<ServerOperatorMessageEntry> operatorMessageEntries)
	{
		// [メッセージリスト取得リクエスト]

	  	EndServerRequest();
	}
	void Event_ServerUpdateMessage_Succeeded (ServerPlayerState playerState, List<ServerPresentState> presentList, List<ServerPresentState> presentChaoRentalStateList, List<int> missingMessageIdList, List<int> missingOperatorMessageIdList)
	{
		// [メッセージ受取リクエスト]

	  	EndServerRequest();
	}
		
	void Event_ServerCheckPurchase_Succeeded ()
	{
		// [アイテム購入リクエスト]

		EndServerRequest();
	}

	void Event_ServerPurchase_Succeeded (ServerPlayerState playerState)
	{
		// [アイテム購入確定リクエスト]

		EndServerRequest();
	}
	
	void Event_ServerGetRedStarExchangeList_Succeeded (List<ServerRedStarItemState> exchangeList, int resultTotalItems)
	{
		// [さやかの赤イヤリング交換リスト取得リクエスト]

		EndServerRequest();
	}
	
	void Event_ServerRedStarExchange_Succeeded (ServerPlayerState playerState)
	{
		// [さやかの赤イヤリング交換リクエスト]

		EndServerRequest();
	}

	void Event_ServerGetAgreementData_Succeeded(string agreementText)
	{
		// [約款表示取得通知リクエスト]

		EndServerRequest();
	}
	
	/// <summary>
	/// This handler and most other failure handlers route to
	/// Event_ServerRetrievePlayerState_Failed, which passes the status code to GameServerError and
	/// then ends the request wait.
	/// </summary>
	void Event_ServerLogin_Failed(ServerInterface.StatusCode statusCode)
	{
		// [ログインリクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerReLogin_Failed(ServerInterface.StatusCode statusCode)
	{
		// [再ログインリクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetNoticeInfo_Failed(ServerInterface.StatusCode statusCode)
	{
		// [お知らせ情報取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetVersionData_Failed(ServerInterface.StatusCode statusCode)
	{
		// [バージョン情報取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerRetrievePlayerState_Failed(ServerInterface.StatusCode statusCode)
	{
		// [プレイヤーステートリクエスト失敗]

		GameServerError(statusCode);

		// Failure also counts as finished; without this, the retry loop in
		// Coroutine_BeginTreatment would keep waiting on m_isFinishedRequest.
		EndServerRequest();
	}

	void Event_ServerSetTutorialComplete_Failed(ServerInterface.StatusCode statusCode)
	{
		// [チュートリアル完了リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerSetNickname_Failed(ServerInterface.StatusCode statusCode)
	{
		// [ニックネーム設定リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerSetBirth_Failed(ServerInterface.StatusCode statusCode)
	{
		// [生年月日設定リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetTitleList_Failed(ServerInterface.StatusCode statusCode)
	{
		// [称号リスト 取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerSetTitle_Failed(ServerInterface.StatusCode statusCode)
	{
		// [称号設定リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetTransferData_Failed(ServerInterface.StatusCode statusCode)
	{
		// [引き継ぎデータ取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerSetTransferPassword_Failed(ServerInterface.StatusCode statusCode)
	{
		// [引き継ぎパスワード登録リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerAccountTransfer_Failed(ServerInterface.StatusCode statusCode)
	{
		// [アカウント引き継ぎリクエスト失敗]

		// [プレイヤーステートリクエスト失敗]との処理と同様なので呼び出しのみ
		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerChkAgreementNotice_Failed(ServerInterface.StatusCode statusCode)
	{
		// [お約束通知確認リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerContinue_Failed(ServerInterface.StatusCode statusCode)
	{
		// [ゲームコンティニューリクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetMapData_Failed(ServerInterface.StatusCode statusCode)
	{
		// [マップデータ取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerMissionStart_Failed(ServerInterface.StatusCode statusCode)
	{
		// [ミッション開始リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerMissionPostResult_Failed(ServerInterface.StatusCode statusCode)
	{
		// [ミッションリザルトポストリクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetHirobaData_Failed(ServerInterface.StatusCode statusCode)
	{
		// [広場情報取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerMultiStart_Failed(ServerInterface.StatusCode statusCode)
	{
		// [マルチプレイ開始リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerPostMultiResults_Failed(ServerInterface.StatusCode statusCode)
	{
		// [マルチプレイ結果送信リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerChkHirobaEnd_Failed(ServerInterface.StatusCode statusCode)
	{
		// [マルチプレイ終了チェックリクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetEventData_Failed(ServerInterface.StatusCode statusCode)
	{
		// [イベント情報取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerEventStart_Failed(ServerInterface.StatusCode statusCode)
	{
		// [イベント開始リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerEventPostResult_Failed(ServerInterface.StatusCode statusCode)
	{
		// [イベント終了リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetGameItemList_Failed(ServerInterface.StatusCode statusCode)
	{
		// [所持ゲームアイテムリスト取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerUnlockCharacter_Failed(ServerInterface.StatusCode statusCode)
	{
		// [キャラクターアンロックリクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerSkillLvUp_Failed(ServerInterface.StatusCode statusCode)
	{
		// [スキルレベルアップリクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetLeaderboardEntries_Failed(ServerInterface.StatusCode statusCode)
	{
		// [ランキング情報取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetMessageList_Failed(ServerInterface.StatusCode statusCode)
	{
		// [メッセージリスト取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerUpdateMessage_Failed(ServerInterface.StatusCode statusCode)
	{
		// [メッセージ受取リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerCheckPurchase_Failed(ServerInterface.StatusCode statusCode)
	{
		// [アイテム購入リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerPurchase_Failed(ServerInterface.StatusCode statusCode)
	{
		// [アイテム購入確定リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerGetRedStarExchangeList_Failed(ServerInterface.StatusCode statusCode)
	{
		// [さやかの赤イヤリング交換リスト取得リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	void Event_ServerRedStarExchange_Failed(ServerInterface.StatusCode statusCode)
	{
		// [さやかの赤イヤリング交換リクエスト失敗]

		Event_ServerRetrievePlayerState_Failed(statusCode);
	}

	/// <summary>
	/// Calls EndServerRequest directly; GameServerError has an empty body, so the effect matches
	/// the shared failure path.
	/// </summary>
	void Event_ServerGetAgreementData_Failed(ServerInterface.StatusCode statusCode)
	{
		// [約款表示取得通知リクエスト]

		EndServerRequest();
	}
	
	
	void Event_OnBeginLoginFlow()
	{
		// ログインフロー開始通知

		BeginLoginFlow();
	}

	void Event_OnEndLoginFlow(bool isSuccess, bool isChanged, bool isInnerError)
	{
		// ログインフロー終了通知

		EndLoginFlow(isSuccess, isChanged, isInnerError);
	}

	void Event_OnFinishedLoadingRequiredData(bool isCompleted, MenuLoadRequiredData.emTarget target, int count, bool isForce, bool isBackground)
	{
		// Only completion, force flag and target are passed on; count and the background flag are
		// ignored.
		EndLoadRequiredData(isCompleted, isForce, target);
	}
	//-------------------------------
	#endregion // Event

	#region FailedRequestRetry
	void ReloadServerRequest(Belletra.NetBase net)
	{
		// The wait flag is cleared before the request is generated, so a handler that fires during
		// GenerateRequest still marks the request finished.
		BeginServerRequest();
		net.GenerateRequest();
	}
	#endregion // FailedRequestRetry

}
