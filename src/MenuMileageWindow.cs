/*
 * Drives the map screen of the mileage menu. On enable it blocks touch and sets the unread-message
 * badge, then a coroutine wires the camera's scroll callbacks and either requests a map from the
 * server or reuses the cached one. It then runs the ranking popup and tutorial checks. Map data
 * reaches the success handler, which starts SetupMapData to rebuild the current map, move the
 * camera page and refresh the next and previous buttons. Update forwards per-frame work to the
 * current map only after data has arrived and while no popup is open. On disable the map is
 * cleared, downloaded textures are unloaded and the fetch flag is reset to true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuMileageWindow : MenuBase<MenuMileageWindow>
{
	/******************************/
	// メンバ変数
	/******************************/

	// ガイドメッセージ
	[SerializeField]
	private UILabel m_guideText;

	// ミッションのナンバー
	[SerializeField]
	private NumImage[] m_mapNumImage;

	// 次へボタン
	[SerializeField]
	private GameObject m_nextButton;

	// 前へボタン
	[SerializeField]
	private GameObject m_prevButton;

	// マップカメラのスクリプト
	[SerializeField]
	private MenuMileageMapCamera m_camera;

	// ボタン
	[SerializeField]
	private GameObject[] m_buttonObject;

	// メッセージボタンのバッジ
	[SerializeField]
	private MenuBadge m_messageBadge;

	// マルチプレイボタンのバッジ
	[SerializeField]
	private MenuBadge m_multiplayBadge;

	// マップのデータ
	private ServerMissionMapData m_mapData;
	
	// 現在表示中のマップの用意ができたかどうかのフラグ
	private bool m_succeededGetMissionData = false;

	// チュートリアル送信フラグ
	private bool m_isTutorialSend = false;

	// チュートリアル
	[SerializeField]
	private GameObject m_tutorialObject;

	/******************************/
	// staticメンバ変数
	/******************************/

	// マイロード画面のインスタンス
	private static MenuMileageWindow s_instance = null;

	// マイロードのマップ情報を通信で取得するようにするか
	private static bool m_requestGetMissionData = true;

	// ミッションデータを通信で取得するかフラグ
	public static bool RequestGetMissionData 
	{
		get{ return m_requestGetMissionData; }
		set{ m_requestGetMissionData = value; } 
	}


	// テクスチャ
	public static Dictionary<int, string> s_textureKey = new Dictionary<int, string>();

	/******************************/
	// staticプロパティ
	/******************************/

	// インスタンス取得
	public static MenuMileageWindow Instance 
	{
		get { return s_instance; }
	}

	/******************************/
	/// <summary>
	/// テクスチャキーの登録
	/// </summary>
	public static void AddTextureKey(int id, string key)
	{
		// The first key registered for an id wins; a later key for the same id is ignored, so
		// ClearTextureKey will not unload it either.
		if(s_textureKey.ContainsKey(id) == false){
			s_textureKey.Add(id, key);
		}
	}

	/// <summary>
	/// テクスチャキーの消去
	/// </summary>
	public static void ClearTextureKey()
	{
		// The dictionary is static, so keys registered by any instance are unloaded here before it
		// is emptied.
		foreach(int id in s_textureKey.Keys){
			Belletra.DLCManager.Instance.Unload(s_textureKey[id]);
		}
		s_textureKey.Clear();
	}

	/******************************/
	// 初期化
	/******************************/
	void Start()
	{
		// Instance stays null until Start has run on this object, so callers that reach it earlier
		// get null.
		s_instance = this;
	}

	/******************************/
	// メソッド
	/******************************/

	private static System.String[] s_multiplayTutorialLabel = new System.String[]{
		"TUTORIAL_MENU20",
		"TUTORIAL_MENU21",
		"TUTORIAL_MENU22",
	};

	/// <summary>
	/// These tutorial ids are marked complete after the multiplay message popups, and only the ones
	/// not yet done are sent.
	/// </summary>
	private static Belletra.Constants.Tutorial.emId[] s_multiplayTutorialID = new Belletra.Constants.Tutorial.emId[]{
		Belletra.Constants.Tutorial.emId._3,
		Belletra.Constants.Tutorial.emId._7,
	};

	/// <summary>
	/// 有効化
	/// </summary>
	void OnEnable()
	{
		// Touch stays blocked from here until TutorialAllCheck reaches its end and unblocks it.
		GuiTrigger.ButtonBlockOn(GuiTrigger.eButtonBlockMode.NoTouch);
		
		// 未読メッセージ数に応じたバッジの表示
		int unreadCount = ServerInterface.PlayerState.m_numUnreadMessages;
		// A count of zero or less hides the badge instead of showing a number.
		if(0 < unreadCount)
		{
			m_messageBadge.SetText(unreadCount.ToString());
			m_messageBadge.enabled = true;
		}
		else
		{
			m_messageBadge.enabled = false;
		}

		// The rest of the setup runs in a coroutine whose first yield delays it by one frame.
		StartCoroutine(CoroutineEnable());
	}
	IEnumerator CoroutineEnable()
	{
		yield return null;

		// マルチプレイ
		SetEnableMultiPlayButton(true);
		// The badge starts hidden and is filled when the notice-count callback arrives; the
		// close-popup callback asks for the count again after a multiplay popup closes.
		SetMultiplayButtonBadge(0);
		SocialPlatform.RetrieveNoticeCount(GetBadgeCountCallback);
		SocialPlatform.SetClosePopupCallback(MultiplayPopupCloseCallback);

		// メッセージ
		if(m_guideText != null)
		{
			m_guideText.gameObject.SetActive(false);
		}

		if(m_camera != null)
		{
			// A page of -1 makes the next SetupMapData see a changed page and rebuild the map,
			// even if the same map id as last time is loaded.
			m_camera.ScrollPageNum = -1;
			// Camera scrolls reuse the button handlers, so scrolling and pressing a button each
			// request the adjacent map id.
			m_camera.ScrollNextEvent = Trigger_NextButton;
			m_camera.ScrollPrevEvent = Trigger_PrevButton;
			m_camera.CurrentMap.DoEnable();
		}

		// ボタン非表示
		if(m_nextButton != null)
		{
			m_nextButton.SetActive(false);
		}
		if(m_prevButton != null)
		{
			m_prevButton.SetActive(false);
		}

		// 最新のマップを表示
		if(m_requestGetMissionData)
		{
			// OnDisable checks this same flag to decide whether to unregister these two events.
			EventDispatch.RegisterInterest("ServerGetMapData_Succeeded", this);
			EventDispatch.RegisterInterest("ServerGetMapData_Failed", this);
			// #2195
			int mapId = ((ServerInterface.PlayerState.m_prevMissionMapId) > 0) ? (ServerInterface.PlayerState.m_prevMissionMapId) : (ServerInterface.PlayerState.m_missionMapId);
			// The previous map id is used when it is positive, otherwise the current one; for
			// example, previous 0 and current 4 requests map 4, while previous 3 requests map 3.
			EventDispatch.GenerateEvent("ServerGetMapData", mapId);
			// Update does no map work while this flag is false, which lasts until the success
			// handler sets it.
			m_succeededGetMissionData = false;
		}
		else
		{
			// Passing the cached data to the success handler means both branches build the map
			// through SetupMapData.
			int mapId = ServerInterface.PlayerState.m_missionMapId;
			// Uses the cached map of the current map id.
			ServerMissionMapData mapData = ServerInterface.MissionState.GetMapData(mapId);
			Event_ServerGetMapData_Succeeded(mapData);
		}

		// The enable coroutine finishes only after the ranking popup and tutorial checks have run.
		yield return StartCoroutine(TutorialAllCheck());
	}

	/// <summary>
	/// 無効化
	/// </summary>
	void OnDisable()
	{
		// 現在表示しているマップの終了処理
		m_camera.CurrentMap.DoDisable();

		// Unregistration mirrors the registration in CoroutineEnable and uses the same flag.
		if(m_requestGetMissionData)
		{
			EventDispatch.UnregisterInterest("ServerGetMapData_Succeeded", this);
			EventDispatch.UnregisterInterest("ServerGetMapData_Failed", this);
		}

		ClearMileageData();
		// Resetting the flag makes the next enable fetch from the server, unless a caller sets
		// RequestGetMissionData to false before then.
		m_requestGetMissionData = true;

		// Clearing the callback stops badge re-queries while the window is hidden.
		SocialPlatform.SetClosePopupCallback(null);
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		MenuMileageMap map = m_camera.CurrentMap;
		if(map == null)
		{
			return;
		}
		// No per-frame map work is done until map data has arrived.
		if(m_succeededGetMissionData == false)
		{
			return;
		}

		// ポップアップが表示されている場合は、タッチさせない
		if(map.IsEnablePopup() == true)
		{
			return;
		}

		if(map.isActive == true)
		{
			map.DoUpdate();
		}
	}

	/// <summary>
	/// チュートリアル全体のチェック
	/// </summary>
	IEnumerator TutorialAllCheck()
	{
		// There is a one-second delay before the checks, and touch is still blocked during it.
		yield return new WaitForSeconds(1.0f);

		int beforeRank  = ServerInterface.SettingState.m_beforeRank;
		int beforeScore = ServerInterface.SettingState.m_beforeScore;
		// A positive stored rank shows the ranking popup with that rank and score. Touch is
		// unblocked while the popup is open and blocked again once it hides, and the stored rank
		// is cleared afterwards.
		if(0 < beforeRank)
		{
			bool isOpen = true;
			var popup = PopupBase.Create<PopupRanking>(DialogStack.Type.RankingPopup);
			popup.SetContent( beforeRank, beforeScore );
			popup.TriggerOnHidden = delegate()
			{
				isOpen = false;
			};

			yield return new WaitForSeconds(0.2f);
			GuiTrigger.ButtonBlockOff(GuiTrigger.eButtonBlockMode.NoTouch);

			// This polls each frame until the TriggerOnHidden delegate sets the flag to false.
			while( isOpen )
			{
				yield return null;
			}

			GuiTrigger.ButtonBlockOn(GuiTrigger.eButtonBlockMode.NoTouch);

			ServerInterface.SettingState.ClearBeforeRank();
		}

		MenuTutorialControler[] tutorialCtrl = m_tutorialObject.GetComponents<MenuTutorialControler>();
		if(tutorialCtrl != null)
		{
			// Only the first controller that qualifies is started, because the loop breaks after
			// starting it, so at most one tutorial begins per enable.
			for(int i = 0; i < tutorialCtrl.Length; ++i)
			{
				MenuTutorialControler ctrl = tutorialCtrl[i];
				bool isCheck = ctrl.Check();

				// Controller _1 also qualifies while _2 is not done, and _3 while _7 is not done,
				// even when its own Check fails.
				if(ctrl.tutorialId == Belletra.Constants.Tutorial.emId._1)
				{
					isCheck |= !MenuTutorialSystem.Instance.IsDone( Belletra.Constants.Tutorial.emId._2 );
				}

				if(ctrl.tutorialId == Belletra.Constants.Tutorial.emId._3)
				{
					isCheck |= !MenuTutorialSystem.Instance.IsDone( Belletra.Constants.Tutorial.emId._7 );
				}

				if(isCheck == true)
				{
					if( ctrl.tutorialId == Belletra.Constants.Tutorial.emId._1 )
					{
						// For _1, the tutorial's clear buttons are rebuilt from the current map's
						// mission objects whose mission id is 1.
						MenuMileageMap map = m_camera.CurrentMap;
						List<MenuMileageMapObject> missionList = map.GetMapObjectList( MenuMileageMapObject.EventType.Mission );

						ctrl.clearButton.Clear();
						for( int j = 0; j < missionList.Count; ++j )
						{
							MenuMileageMapObject mission = missionList[j];
							if(mission.missionId == 1)
							{
								ctrl.clearButton.Add( mission.missionButton );
							}
						}
					}

					if( ctrl.tutorialId == Belletra.Constants.Tutorial.emId._3 )
					{
						// For _3, the multiplay message sequence runs instead of the controller's
						// own tutorial.
						StartCoroutine(StartMultiplayTutorial());
					}
					else
					{
						StartCoroutine( StartTutorial( ctrl, null, 0.0f ) );
					}

					yield return new WaitForSeconds(0.2f);
					break;
				}
			}
		}

		// This is reached whether or not a tutorial started, and it ends the block set in
		// OnEnable; any tutorial coroutine started above keeps running on its own.
		GuiTrigger.ButtonBlockOff(GuiTrigger.eButtonBlockMode.NoTouch);
	}

	/// <summary>
	/// It waits the given delay, starts the controller's tutorial, then yields each frame until the
	/// completion callback clears the flag.
	/// </summary>
	IEnumerator StartTutorial( MenuTutorialControler ctrl, System.Action action, float seconds )
	{
		yield return new WaitForSeconds( seconds );

		bool isOpen = true;
		ctrl.StartTutorial( () => isOpen = false );

		while( isOpen )
		{
			yield return null;
		}
	}

	/// <summary>
	/// Each label's message popup is shown in turn, waiting for it to hide. Input is then blocked
	/// in Error mode while the listed tutorial ids are saved.
	/// </summary>
	IEnumerator StartMultiplayTutorial()
	{
		for( int i = 0; i < s_multiplayTutorialLabel.Length; ++i )
		{
			bool isOpen = true;
			System.String  label   = s_multiplayTutorialLabel[i];
			System.String  message = LanguageStrings.First.GetString( label );
			PopupMessage message_popup = PopupBase.Create<PopupMessage>(DialogStack.Type.MessagePopup);
			message_popup.SetOkContent( message );
			message_popup.TriggerOnHidden = delegate()
			{
				isOpen = false;
			};

			while( isOpen )
			{
				yield return null;
			}
		}
		GuiTrigger.ButtonBlockOn(GuiTrigger.eButtonBlockMode.Error);

		EventDispatch.RegisterInterest("ServerSetTutorialComplete_Succeeded", this);
		EventDispatch.RegisterInterest("ServerSetTutorialComplete_Failed", this);

		for( int i = 0; i < s_multiplayTutorialID.Length; ++i )
		{
			if(MenuTutorialSystem.Instance.IsDone( s_multiplayTutorialID[i] ) == false)
			{
				// The flag is set before the request so that either server event handler can clear
				// it.
				m_isTutorialSend = true;
				MenuTutorialSystem.Instance.UpdateComplete( s_multiplayTutorialID[i] );
				// Each undone id is saved one at a time, and the loop waits for the success or
				// failure event before sending the next.
				while( m_isTutorialSend )
				{
					yield return null;
				}
			}
		}

		EventDispatch.UnregisterInterest("ServerSetTutorialComplete_Succeeded", this);
		EventDispatch.UnregisterInterest("ServerSetTutorialComplete_Failed", this);

		GuiTrigger.ButtonBlockOff(GuiTrigger.eButtonBlockMode.Error);
	}

	/// <summary>
	/// Both the success and failure outcomes release the wait in StartMultiplayTutorial, and a
	/// failure is not retried.
	/// </summary>
	private void Event_ServerSetTutorialComplete_Succeeded()
	{
		m_isTutorialSend = false;
	}

	private void Event_ServerSetTutorialComplete_Failed(ServerInterface.StatusCode statusCode)
	{
		m_isTutorialSend = false;
	}

	/// <summary>
	/// マイロードのマップの作成
	/// </summary>
	IEnumerator SetupMapData(ServerMissionMapData mapData)
	{
		// Data is not replaced while a popup is open on the current map.
		MenuMileageMap currentMap = m_camera.CurrentMap;

		// ポップアップが表示されている間は待機する
		while(currentMap.IsEnablePopup() == true)
		{
			yield return null;
		}

		// 現在表示しているマップデータとの共有
		m_mapData = mapData;

		// カメラの移動
		if(m_camera.ScrollPageNum != m_mapData.mapId)
		{
			// The map is rebuilt only when the page changes; loading the same id again just
			// updates the buttons and raises the content event.
			m_camera.ScrollPageNum = m_mapData.mapId;

			// マップの更新
			currentMap.Clear();
			
			// 画像の設定
			SetMapNum(m_mapData.mapId);

			// The start and goal callbacks are attached after Init, and reaching the goal requests
			// the next map id.
			currentMap.Init(GuiTrigger, mapData);
			currentMap.startEvent = Event_StartEvent;
			currentMap.goalEvent = Event_GoalEvent;

			currentMap.SetupMapObject();
		}

		UpdateButton(m_mapData.mapId);

		// It waits at least one frame, and longer while the GUI trigger is visible and in
		// transition, then half a second more before raising OnUpdateContent with false.
		do{
			yield return null;
		}while(GuiTrigger.Visible == true && GuiTrigger.Transition == true);
		yield return new WaitForSeconds(0.5f);

		// 場所の復帰
		EventDispatch.GenerateEvent("OnUpdateContent", false);
	}

	/// <summary>
	/// スクロールボタンの設定
	/// </summary>
	void UpdateButton(int index)
	{
		// Next shows only below the player's current map id and previous only above 1; for
		// example, index 3 with max 5 shows both, index 5 shows only previous, and index 1 shows
		// only next.
		int maxMapId = ServerInterface.PlayerState.m_missionMapId;

		// 進むボタン
		if(m_nextButton != null)
		{
			if(index >= maxMapId)
			{
				m_nextButton.SetActive(false);
			}
			else
			{
				m_nextButton.SetActive(true);
			}
		}

		// 戻るボタン
		if(m_prevButton != null)
		{
			if(index <= 1)
			{
				m_prevButton.SetActive(false);
			}
			else
			{
				m_prevButton.SetActive(true);
			}
		}
	}

	/// <summary>
	/// マルチボタン有効無効
	/// </summary>
	void SetEnableMultiPlayButton(bool enable)
	{
		// 有効無効
		if(m_buttonObject != null)
		{
			// Index 0 is the multiplay button and index 1 the cancel button, so the array needs at
			// least two entries.
			m_buttonObject[0].SetActive(enable);

			// 検索／結果表示中は、キャンセルボタン有効
			m_buttonObject[1].SetActive(!enable);
		}
	}

	/// <summary>
	/// マルチボタンのバッヂ更新
	/// </summary>
	void SetMultiplayButtonBadge(int badgeCount)
	{
		// バッヂ更新
		if(m_multiplayBadge != null)
		{
			if(0 < badgeCount)
			{
				m_multiplayBadge.enabled = true;
				m_multiplayBadge.SetText( badgeCount.ToString() );
			}
			else
			{
				m_multiplayBadge.enabled = false;
			}
		}
	}

	void GetBadgeCountCallback( int count )
	{
		SetMultiplayButtonBadge( count );
	}

	void MultiplayPopupCloseCallback()
	{
		// The count is queried again each time the popup closes, so the badge reflects changes
		// made inside it.
		SocialPlatform.RetrieveNoticeCount(GetBadgeCountCallback);
	}

	/// <summary>
	/// マップ番号の画像
	/// </summary>
	void SetMapNum(int num)
	{

		int digit = 0;

		// 桁数を取得
		if(m_mapNumImage != null)
		{
			// This counts decimal digits: 12 gives 2 and 7 gives 1. Zero or a negative number
			// gives 0, so the other overload then hides every image.
			int loop_num = num;
			while(loop_num > 0)
			{
				loop_num = loop_num / 10;
				digit++;
			}
		}
		SetMapNum(digit, num);
	}

	/// <summary>
	/// マップ番号の画像
	/// </summary>
	void SetMapNum(int digit, int num)
	{
		if(m_mapNumImage != null)
		{
			for(int i = 0, n = m_mapNumImage.Length; i < n; i++)
			{
				if(m_mapNumImage[i] != null)
				{
					int idx_digit = i + 1;  // digitはindexではないので１プラス
					// Only the image at index digit-1 shows the whole number; for example, 12 has
					// 2 digits and is drawn by m_mapNumImage[1], while the others are hidden.
					if(idx_digit == digit)
					{
						m_mapNumImage[i].Num = num;
						m_mapNumImage[i].enabled = true;
					}
					else
					{
						m_mapNumImage[i].enabled = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// 配置物の破棄をする
	/// </summary>
	void ClearMileageData()
	{
		// The current map's objects are cleared and every registered texture key is unloaded, and
		// then Unity is asked to free assets nothing references any more.
		m_camera.CurrentMap.Clear();
		ClearTextureKey();

		Resources.UnloadUnusedAssets();
	}

	#region // ボタンイベント

	/// <summary>
	/// 次へボタン押下時の処理
	/// </summary>
	void Trigger_NextButton()
	{
		// #2195
		int mapId = m_mapData.mapId + 1;
		// Both step handlers start from m_mapData, so they depend on a map having been set up
		// first.
		EventDispatch.GenerateEvent("ServerGetMapData", mapId);
	}

	/// <summary>
	/// 前へボタン押下時の処理
	/// </summary>
	void Trigger_PrevButton()
	{
		// #2195
		int mapId = m_mapData.mapId - 1;
		EventDispatch.GenerateEvent("ServerGetMapData", mapId);
	}

	#endregion
		
	#region // サーバー通信

	/// <summary>
	/// マップのデータ取得成功時のイベント
	/// </summary>
	private void Event_ServerGetMapData_Succeeded(ServerMissionMapData mapData)
	{
		// The flag is set before the setup coroutine starts, so Update may forward to the map
		// while the coroutine is still waiting on popups or rebuilding.
		m_succeededGetMissionData = true;
		this.StartCoroutine("SetupMapData", mapData);
	}

	/// <summary>
	/// マップのデータ取得失敗時のイベント
	/// </summary>
	private void Event_ServerGetMapData_Failed(ServerInterface.StatusCode statusCode)
	{
	}

	#endregion

	#region // Mapのイベント

	/// <summary>
	/// ○表示
	/// </summary>
	public void Event_StartEvent(MenuMileageMapObject obj)
	{
	}

	/// <summary>
	/// ×表示
	/// </summary>
	public void Event_GoalEvent(MenuMileageMapObject obj)
	{
		// ゴール到達時
		Trigger_NextButton();
	}

	/// <summary>
	/// プレイヤーの移動終了時
	/// </summary>
	public void Event_PlayerMoveEndEvent(MenuMileageMapObject obj)
	{
	}

	#endregion

	/// <summary>
	/// The value is -1 from enable until the first SetupMapData sets the page.
	/// </summary>
	public int GetMapNum()
	{
		// The page number is the id of the map shown.
		return m_camera.ScrollPageNum;
	}

	/// <summary>
	/// It returns the first controller on the tutorial object that has the given id and whose Check
	/// passes, or null; unlike TutorialAllCheck, it does no extra done-checks for related ids.
	/// </summary>
	public MenuTutorialControler GetTutorialControler( Belletra.Constants.Tutorial.emId id )
	{
		MenuTutorialControler[] tutorialCtrl = m_tutorialObject.GetComponents<MenuTutorialControler>();
		if(tutorialCtrl != null)
		{
			for(int i = 0; i < tutorialCtrl.Length; ++i)
			{
				MenuTutorialControler ctrl = tutorialCtrl[i];
				if(ctrl.tutorialId == id && ctrl.Check() == true)
				{
					return ctrl;
				}
			}
		}

		return null;
	}

}
