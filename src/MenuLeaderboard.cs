using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Friends or all-players ranking, requested 20 entries at a time, with optional "more" rows above
/// and below the entries.
/// </summary>
public class MenuLeaderboard : MenuBase<MenuLeaderboard>
{
	/// <summary>
	/// On the friend board, an own row past this index stops downward paging.
	/// </summary>
	private const int	MYSELF_INDEX = 2;	// 一覧表示中に1位or自自分が見つからない場合
	private const int	ENTRY_NUM	 = 20;	// 一度に取得するランキングのエントリ数

	#region member variables

	[SerializeField] UILabel				m_titleLabel					= null;			///< イベントのタイトル
	[SerializeField] MenuEventEntryList		m_entryList						= null;			///< ランキングリスト

	// 値
	private bool							m_boardKbn						= false;		///< フレンドboard=false, 全員board=true
	private List<ServerEventEntry>			m_serverEntries					= null;			///< 取得したランキングデータ

	private bool							m_isRegistedEvent				= false;		///< 受信リクエストを登録したか
	private bool							m_isLoading						= false;		///< 通信中か

	private readonly string[]				s_InterestEvent = {
		"ServerGetLeaderboardEntries_Succeeded",
		"ServerGetLeaderboardEntries_Failed"
	};

	#endregion

	#region ProtectedOverride MenuBase

	// Use this for initialization
	private void Start()
	{
	}

	private void OnEnable()
	{
		RegisterInterestEvent();

		// データリクエスト (frindboard決めうち)
		m_boardKbn = false;
		BeginRequestRankingList( false, false, string.Empty );
	}

	private void OnDisable()
	{
		UnregisterInterestEvent();
	}

	// Update is called once per frame
	private void Update()
	{
	
	}

	#endregion

	#region Private Method

	/// <summary>
	/// リストを解放する
	/// </summary>
	private void Clear()
	{
		if (null != m_entryList)
		{
			m_entryList.ClearItem();
		}

		if(m_serverEntries != null)
		{
			m_serverEntries.Clear();
		}
	}

	/// <summary>
	/// 受信リクエストを登録する
	/// </summary>
	private void RegisterInterestEvent()
	{
		// The flag keeps a second enable from registering twice.
		if (! m_isRegistedEvent)
		{
			for (int i = 0; i < s_InterestEvent.Length; ++i)
			{
				string eventName = s_InterestEvent[i];
				EventDispatch.RegisterInterest(eventName, this);
			}

			m_isRegistedEvent = true;
		}
	}

	/// <summary>
	/// 受信リクエストを解除する
	/// </summary>
	private void UnregisterInterestEvent()
	{
		if (m_isRegistedEvent)
		{
			for (int i = 0; i < s_InterestEvent.Length; ++i)
			{
				string eventName = s_InterestEvent[i];
				EventDispatch.UnregisterInterest(eventName, this);
			}

			m_isRegistedEvent = false;
		}
	}

	/// <summary>
	/// ランキング通知リストの通信を開始する
	/// </summary>
	/// <param name="boardKbn">フレンドboard=false, 全員board=true</param>
	/// <param name="upperAndLower">上位を見る=true, 下位を見る=false</param>
	/// <param name="listUserId">listUserIdより上・listUserIdより下</param>
	private void BeginRequestRankingList( bool boardKbn, bool upperAndLower, string listUserId )
	{
		m_isLoading = true;

		EventDispatch.GenerateEvent( "ServerGetLeaderboardEntries",
			boardKbn, upperAndLower, listUserId );
	}

	#endregion

	#region Trigger

	/// <summary>
	/// MyselfRankingボタンを押した
	/// </summary>
	public void Trigger_MyselfRankingButton()
	{
		Clear();

		m_boardKbn = false;
		BeginRequestRankingList( m_boardKbn, false, string.Empty );
	}

	/// <summary>
	/// TopRankingボタンを押した
	/// </summary>
	public void Trigger_TopRankingButton()
	{
		Clear();

		m_boardKbn = true;
		BeginRequestRankingList( m_boardKbn, false, string.Empty );
	}

	/// <summary>
	/// 更にランキング情報を読み込むボタンを押した
	/// </summary>
	/// <param name="properties"></param>
	public void Trigger_OnMoreLoadListItemAction( LeaderboardListItemProperties properties )
	{
		// Presses are ignored while a request is outstanding; either response clears m_isLoading.
		if( ! m_isLoading )
		{
			properties.MoreLabel.enabled = false;
			properties.ThrobberObj.SetActive( true );

			bool upperAndLower = properties.UpperAndLower;		// 上位を見る＝true, 下位を見る＝false
			
			// Upward paging anchors on the first entry's userId, downward on the last (index 19 of
			// a full page).
			int anchorIndex = upperAndLower ? 0 : m_serverEntries.Count - 1;
			string listUserId = m_serverEntries[anchorIndex].userId;


			// データリクエスト
			BeginRequestRankingList( false, upperAndLower, listUserId );				// boardは現在使用されてない(引数はダミー)

			// Runs after the anchor is read, because Clear empties m_serverEntries, the same list
			// the response handed over.
			Clear();
		}
	}

	/// <summary>
	/// プレイボタンを押した
	/// </summary>
	private void Trigger_PlayButton()
	{
		// 詳細ポップアップを開く
		var popup = PopupBase.Create<PopupEvent>(DialogStack.Type.Event);
		popup.SetContent();
		popup.VisibleOkButton = true;
		popup.TriggerOkButton = () => {};
		popup.VisibleBackButton = false;
	}

	#endregion

	#region Event

	/// <summary>
	/// ランキング通知リストを受け取った(成功)
	/// </summary>
	/// <param name="myselfUserId"></param>
	/// <param name="entryList"></param>
	private void Event_ServerGetLeaderboardEntries_Succeeded( string myselfUserId, List<ServerEventEntry> entryList )
	{
		m_isLoading = false;

		string title = LanguageStrings.First.GetString( "RANKING_TITLE" );
		m_titleLabel.text = title;

		// The list is kept by reference, so Clear empties this same list.
		m_serverEntries = entryList;


		// 先頭が1位か？ (1位だったら「さらに読み込む」ボタン(上位)を追加しない)
		//				 (an empty list adds none either: it has no entry to page up from)
		bool topRank = m_serverEntries.Count > 0 ? m_serverEntries[0].order == 1 : true;       
		

		// サーバーの配列が指定数取れなかったか
		bool nextEnd = m_serverEntries.Count < ENTRY_NUM;


		// Stays 0 when nothing matches, so the view then looks at the first entry. On the friend
		// board the last matching row wins.
		int myselfIndex = 0;
		// アイテム表示
		for (int index = 0; index < m_serverEntries.Count; ++index )
		{
			// フレンドボード表示でしたら 自分 を表示させる
			if( ! m_boardKbn )
			{
				// 自分itemを探す
				if( m_serverEntries[index].userId == myselfUserId )
				{
					// With the own row at index 5 of a full page of 20, no lower "more" row is
					// added.
					myselfIndex = index;

					// 自分が２位以下に表示されてるか(終わりの時の判定に使う)
					nextEnd = nextEnd || index > MYSELF_INDEX;
				}
			}
			else	// 全員ボード表示
			if( m_serverEntries[index].order == 1 )
			{
				// On the all-players board the view centres on the rank 1 row.
				myselfIndex = index;
			}
		}


		// 配列数
		int count = 0;

		// トップみたいに自分が1位じゃなかったら"もっとみる"を表示する
		if( ! topRank )
		{
			// count is the row index; the upper "more" row takes index 0 and shifts every entry,
			// and the row the view goes to, down one.
			MenuEntryInfo buttonItem_up = m_entryList.AddItem( null, count );
			buttonItem_up.SetupMore( true );	// "もっとみる"を表示する
			++count;
			++myselfIndex;
		}


		// Item展開
		for (int index = 0; index < m_serverEntries.Count; ++index)
		{	
			MenuEntryInfo item = m_entryList.AddItem( null, count );

			// 自分 または ユーザかで表示項目の結果が違う
			if( m_serverEntries[index].userId == myselfUserId )
			{
				item.Init( true, m_serverEntries[index] );			// 自分の位置を判定するのは「ボードの種類」か「自分のID」で行う
			}
			else
			{
				item.Init( false, m_serverEntries[index] );			// 自分の位置を判定するのは「ボードの種類」か「自分のID」で行う
			}

			++count;
		}

		// 指定した数データを取れなかった時以外は"もっとみる"を表示する
		if( ! nextEnd )
		{
			// Added only for a full page of 20 and, on the friend board, an own row at index 2 or
			// less; 12 entries add none.
			MenuEntryInfo buttonItem_down = m_entryList.AddItem( null, count );
			buttonItem_down.SetupMore( false );	// "もっとみる"を表示する
			++count;
		}

		m_entryList.Reposition();
		m_entryList.LookAtObject( myselfIndex );
	}

	/// <summary>
	/// ランキング通知リストを受け取った(失敗)
	/// </summary>
	/// <param name="statusCode"></param>
	private void Event_ServerGetLeaderboardEntries_Failed( ServerInterface.StatusCode statusCode )
	{
		// Only re-enables paging; the list stays as Clear left it.
		m_isLoading = false;
	}

	#endregion
}
