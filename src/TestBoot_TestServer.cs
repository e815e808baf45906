/*
 * Menu for firing server request events by hand and showing their replies. mOnGUI holds the screen
 * drawn each frame: the main menu switches to a category screen, each category switches to leaf
 * screens, and each leaf's Back returns to its category. Leaves built on OnGUI_Request raise a
 * named request event with fixed arguments and show a waiting text. OnEnable registers for the
 * _Succeeded and _Failed events of those names, and the matching Event_ handlers overwrite mReply
 * with a summary or the status code. Leaves built only on OnGUI_Back have nothing but Back.
 */
using UnityEngine;
using System.Collections.Generic;
using Belletra;
using Action = System.Action;

/// <summary>
/// ServerClientテスト用メニュー
/// </summary>
public class TestBoot_TestServer : TestBoot_TestBase
{
	/// <summary>
	/// Screen drawn on each OnGUI pass; assigning it switches screens from the next pass on.
	/// </summary>
	private System.Action mOnGUI = null;

	/// <summary>
	/// The reply to the request last sent from a leaf screen.
	/// </summary>
	private string mReply = string.Empty;

	/// <summary>
	/// 初期化処理
	/// </summary>
	private void OnEnable()
	{
		// Each enable starts at the main menu with IsExecuting cleared, since OnGUI draws nothing
		// while it is set.
		IsExecuting = false;
		mOnGUI = OnGUI_Main;
		// These names must match the request strings passed to OnGUI_Request and the names of the
		// Event_ handlers below. A request missing from this list keeps showing the waiting text.
		foreach( string request in new string[]{ "ServerLogin", "ServerGetNoticeInfo", "ServerRetrievePlayerState", "ServerEventStart", "ServerEventPostResult", "ServerGetLeaderboardEntries", "ServerGetMessageList" } )
		{
			EventDispatch.RegisterInterest( request + "_Succeeded", this );
			EventDispatch.RegisterInterest( request + "_Failed", this );
		}
	}

	/// <summary>
	/// 無効化時処理
	/// </summary>
	private void OnDisable()
	{
	}

	/// <summary>
	/// 破棄
	/// </summary>
	private void OnDestroy()
	{
	}

	/// <summary>
	/// UI描画
	/// </summary>
	private void OnGUI()
	{
		// Nothing is drawn while IsExecuting is set.
		if( IsExecuting ) { return; }

		if( mOnGUI != null ) { mOnGUI(); }
	}

	/// <summary>
	/// メイン画面用UI
	/// </summary>
	private void OnGUI_Main()
	{
		// Back sits at row 1, column 0 on every screen; here it leaves the server menu altogether.
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			// Raises the transition from Server to Main, which TestBootState handles by hiding
			// this screen.
			EventDispatch.GenerateEvent( TestBootState.TransitionFlowEventName, new object[]{ TestBootState.emFlow.Server, TestBootState.emFlow.Main } );
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Login" ) )
		{
			// Category screens only switch mOnGUI; no request is sent until a leaf's request
			// button is pressed.
			mOnGUI = OnGUI_Login;
		}

		if( CustomGUI.Button( ButtonRect( 1, 2 ), "Player" ) )
		{
			mOnGUI = OnGUI_Player;
		}

		if( CustomGUI.Button( ButtonRect( 0, 3 ), "Spin" ) )
		{
			mOnGUI = OnGUI_Spin;
		}

		if( CustomGUI.Button( ButtonRect( 1, 3 ), "Game" ) )
		{
			mOnGUI = OnGUI_Game;
		}

		if( CustomGUI.Button( ButtonRect( 0, 4 ), "Character" ) )
		{
			mOnGUI = OnGUI_Character;
		}

		if( CustomGUI.Button( ButtonRect( 1, 4 ), "Leaderboard" ) )
		{
			mOnGUI = OnGUI_LeaderBoard;
		}

		if( CustomGUI.Button( ButtonRect( 0, 5 ), "Friend" ) )
		{
			mOnGUI = OnGUI_Friend;
		}

		if( CustomGUI.Button( ButtonRect( 1, 5 ), "Message" ) )
		{
			mOnGUI = OnGUI_Message;
		}

		if( CustomGUI.Button( ButtonRect( 0, 6 ), "Store" ) )
		{
			mOnGUI = OnGUI_Store;
		}
	}

	/// <summary>
	/// ログイン処理テスト用
	/// </summary>
	private void OnGUI_Login()
	{
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			mOnGUI = OnGUI_Main;
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Line Login" ) )
		{
			mOnGUI = OnGUI_Login_LineLogin;
		}

		if( CustomGUI.Button( ButtonRect( 1, 2 ), "Server Login" ) )
		{
			mOnGUI = OnGUI_Login_GameServerLogin;
		}

		if( CustomGUI.Button( ButtonRect( 0, 3 ), "Get Notice" ) )
		{
			mOnGUI = OnGUI_Login_GetInfomation;
		}
	}

	/// <summary>
	/// LINE認証確認用
	/// </summary>
	private void OnGUI_Login_LineLogin()
	{
		OnGUI_Back( OnGUI_Login );
	}

	/// <summary>
	/// ゲームサーバーログイン用
	/// </summary>
	private void OnGUI_Login_GameServerLogin()
	{
		// Arguments are SocialPlatform.AltId then SocialPlatform.Id, read anew each time the
		// screen is drawn.
		OnGUI_Request( OnGUI_Login, "ServerLogin", SocialPlatform.AltId, SocialPlatform.Id );
	}

	/// <summary>
	/// ログイン情報取得
	/// </summary>
	private void OnGUI_Login_GetInfomation()
	{
		// No arguments; the reply reports the count from ServerInterface.NoticeInfo.
		OnGUI_Request( OnGUI_Login, "ServerGetNoticeInfo" );
	}

	/// <summary>
	/// プレイヤー処理テスト用
	/// </summary>
	private void OnGUI_Player()
	{
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			mOnGUI = OnGUI_Main;
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Get PlayerState" ) )
		{
			mOnGUI = OnGUI_Player_GetPlayerState;
		}
	}

	/// <summary>
	/// プレイヤー情報取得
	/// </summary>
	private void OnGUI_Player_GetPlayerState()
	{
		OnGUI_Request( OnGUI_Player, "ServerRetrievePlayerState" );
	}

	/// <summary>
	/// ルーレット処理テスト用
	/// </summary>
	private void OnGUI_Spin()
	{
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			mOnGUI = OnGUI_Main;
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Get WoF Options" ) )
		{
			mOnGUI = OnGUI_Spin_GetWheelOptions;
		}

		if( CustomGUI.Button( ButtonRect( 1, 2 ), "Commit WoF" ) )
		{
			mOnGUI = OnGUI_Spin_CommitWheelSpin;
		}
	}

	/// <summary>
	/// ルーレット印字取得
	/// </summary>
	private void OnGUI_Spin_GetWheelOptions()
	{
		OnGUI_Back( OnGUI_Spin );
	}

	/// <summary>
	/// ルーレット結果取得
	/// </summary>
	private void OnGUI_Spin_CommitWheelSpin()
	{
		OnGUI_Back( OnGUI_Spin );
	}

	/// <summary>
	/// ゲーム処理テスト用
	/// </summary>
	private void OnGUI_Game()
	{
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			mOnGUI = OnGUI_Main;
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Act Start" ) )
		{
			mOnGUI = OnGUI_Game_ActStart;
		}

		if( CustomGUI.Button( ButtonRect( 1, 2 ), "Post Results" ) )
		{
			mOnGUI = OnGUI_Game_PostGameResults;
		}
	}

	/// <summary>
	/// ゲーム開始処理
	/// </summary>
	private void OnGUI_Game_ActStart()
	{
		// The single argument is the id that Constants.MakeId builds from the character id type
		// and index 0.
		OnGUI_Request( OnGUI_Game, "ServerEventStart", Constants.MakeId( Constants.ID_TYPE_CHARACTER, 0 ) );
	}

	/// <summary>
	/// ゲームのリザルト情報送信
	/// </summary>
	private void OnGUI_Game_PostGameResults()
	{
		// Fixed values passed in this order: six longs, then a false flag.
		OnGUI_Request( OnGUI_Game, "ServerEventPostResult", 1000L, 500L, 60L, 100L, 10L, 5L, false );
	}

	/// <summary>
	/// キャラ処理テスト用
	/// </summary>
	private void OnGUI_Character()
	{
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			mOnGUI = OnGUI_Main;
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Upgrade Character" ) )
		{
			mOnGUI = OnGUI_Character_UpgradeCharacter;
		}
	}

	/// <summary>
	/// キャラ強化
	/// </summary>
	private void OnGUI_Character_UpgradeCharacter()
	{
		OnGUI_Back( OnGUI_Character );
	}

	/// <summary>
	/// リーダーボード処理テスト用
	/// </summary>
	private void OnGUI_LeaderBoard()
	{
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			mOnGUI = OnGUI_Main;
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Get Daily" ) )
		{
			mOnGUI = OnGUI_LeaderBoard_GetLeaderboardEntries;
		}

		if( CustomGUI.Button( ButtonRect( 1, 2 ), "Get Weekly" ) )
		{
			mOnGUI = OnGUI_LeaderBoard_GetWeeklyLeaderboardEntries;
		}
	}

	/// <summary>
	/// デイリーゲージ取得
	/// </summary>
	private void OnGUI_LeaderBoard_GetLeaderboardEntries()
	{
		OnGUI_Request( OnGUI_LeaderBoard, "ServerGetLeaderboardEntries", true, false, string.Empty );
	}

	/// <summary>
	/// ウィークリーゲージ取得
	/// </summary>
	private void OnGUI_LeaderBoard_GetWeeklyLeaderboardEntries()
	{
		// Only the daily screen sends a request; the weekly one has Back only.
		OnGUI_Back( OnGUI_LeaderBoard );
	}

	/// <summary>
	/// フレンド処理テスト用
	/// </summary>
	private void OnGUI_Friend()
	{
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			mOnGUI = OnGUI_Main;
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Get Friend List" ) )
		{
			mOnGUI = OnGUI_Friend_GetFriendList;
		}

		if( CustomGUI.Button( ButtonRect( 1, 2 ), "Send Invite" ) )
		{
			mOnGUI = OnGUI_Friend_SendInvite;
		}
	}

	/// <summary>
	/// フレンドリスト取得
	/// </summary>
	private void OnGUI_Friend_GetFriendList()
	{
		OnGUI_Back( OnGUI_Friend );
	}

	/// <summary>
	/// ゲストにフレンドリクエスト送信
	/// </summary>
	private void OnGUI_Friend_SendInvite()
	{
		OnGUI_Back( OnGUI_Friend );
	}

	/// <summary>
	/// メッセージ処理テスト用
	/// </summary>
	private void OnGUI_Message()
	{
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			mOnGUI = OnGUI_Main;
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Send Message" ) )
		{
			mOnGUI = OnGUI_Message_SendEnergy;
		}

		if( CustomGUI.Button( ButtonRect( 1, 2 ), "Get Message List" ) )
		{
			mOnGUI = OnGUI_Message_GetMessageList;
		}

		if( CustomGUI.Button( ButtonRect( 0, 3 ), "Update Message" ) )
		{
			mOnGUI = OnGUI_Message_UpdateMessage;
		}
	}

	/// <summary>
	/// エネルギー送信
	/// </summary>
	private void OnGUI_Message_SendEnergy()
	{
		OnGUI_Back( OnGUI_Message );
	}

	/// <summary>
	/// メッセージ取得
	/// </summary>
	private void OnGUI_Message_GetMessageList()
	{
		OnGUI_Request( OnGUI_Message, "ServerGetMessageList" );
	}

	/// <summary>
	/// メッセージ確認
	/// </summary>
	private void OnGUI_Message_UpdateMessage()
	{
		OnGUI_Back( OnGUI_Message );
	}

	/// <summary>
	/// ストア処理テスト用
	/// </summary>
	private void OnGUI_Store()
	{
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			mOnGUI = OnGUI_Main;
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Purchase" ) )
		{
			mOnGUI = OnGUI_Store_Purchase;
		}
	}

	/// <summary>
	///  商品購入
	/// </summary>
	private void OnGUI_Store_Purchase()
	{
		OnGUI_Back( OnGUI_Store );
	}

	/// <summary>
	/// Back, at the same spot as on every screen, returns to the leaf's category.
	/// </summary>
	private void OnGUI_Back( Action back )
	{
		// Clearing mReply keeps one leaf's reply from showing on the next leaf opened.
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			mOnGUI = back;
			mReply = string.Empty;
		}
	}

	/// <summary>
	/// A leaf with a request: Back, a button named after the request event that raises it, and
	/// the reply below.
	/// </summary>
	private void OnGUI_Request( Action back, string request, params object[] args )
	{
		// Back is drawn first at row 1, the request button at row 2, and the reply label at text
		// row 3, which starts at y = 10 + 3 * 55 = 175.
		OnGUI_Back( back );
		if( CustomGUI.Button( ButtonRect( 0, 2 ), request ) )
		{
			// Set before raising the event, so a reply delivered during GenerateEvent is not
			// overwritten by the waiting text.
			mReply = "Waiting for the server...";
			// args become the event's parameters, for example two for ServerLogin and none for
			// ServerGetNoticeInfo.
			EventDispatch.GenerateEvent( request, args );
		}
		CustomGUI.Label( TextRect( 0, 3 ), mReply );
	}

	private void Event_ServerLogin_Succeeded()
	{
		// Reads the login result from ServerInterface.LoginState rather than from event
		// parameters.
		mReply = "Logged in: login id " + ServerInterface.LoginState.m_loginId + ", user " + ServerInterface.LoginState.m_userId;
	}

	private void Event_ServerGetNoticeInfo_Succeeded()
	{
		mReply = "Notices in their period: " + ServerInterface.NoticeInfo.GetInfoCount();
	}

	private void Event_ServerRetrievePlayerState_Succeeded( ServerPlayerState playerState )
	{
		// Summarizes four fields of the player state passed with the event.
		mReply = "Map " + playerState.m_missionMapId + ", character " + playerState.m_selectCharacterId + ", title " + playerState.m_titleId + ", unread messages " + playerState.m_numUnreadMessages;
	}

	private void Event_ServerEventStart_Succeeded( ServerPlayerState playerState )
	{
		// Points are read from ServerInterface.EventState.
		mReply = "Event run started, points " + ServerInterface.EventState.eventData.point;
	}

	private void Event_ServerEventPostResult_Succeeded( ServerPlayerState playerState, List<int> titleIdList )
	{
		// titleIdList.Count is the number of titles in the reply.
		mReply = "Event points " + ServerInterface.EventState.eventData.point + ", titles earned " + titleIdList.Count;
	}

	private void Event_ServerGetLeaderboardEntries_Succeeded( string myselfUserId, List<ServerEventEntry> entryList )
	{
		// Finds this user's entry by user id. With no match the rank shown is 0; for example, 50
		// entries without this user give "50 entries, my rank 0".
		ServerEventEntry myself = entryList.Find( ( ServerEventEntry entry ) => entry.userId == myselfUserId );
		mReply = entryList.Count + " entries, my rank " + ( ( myself != null ) ? myself.order : 0 );
	}

	private void Event_ServerGetMessageList_Succeeded( List<ServerMessageEntry> messageList, List<ServerOperatorMessageEntry> operatorMessageList )
	{
		// Counts both lists; for example, 3 and 1 give "3 messages, 1 from the operator".
		mReply = messageList.Count + " messages, " + operatorMessageList.Count + " from the operator";
	}

	private void Event_ServerLogin_Failed( ServerInterface.StatusCode statusCode )
	{
		// Each _Failed handler shows the status code in this same format.
		mReply = "Failed: " + statusCode;
	}

	private void Event_ServerGetNoticeInfo_Failed( ServerInterface.StatusCode statusCode )
	{
		mReply = "Failed: " + statusCode;
	}

	private void Event_ServerRetrievePlayerState_Failed( ServerInterface.StatusCode statusCode )
	{
		mReply = "Failed: " + statusCode;
	}

	private void Event_ServerEventStart_Failed( ServerInterface.StatusCode statusCode )
	{
		mReply = "Failed: " + statusCode;
	}

	private void Event_ServerEventPostResult_Failed( ServerInterface.StatusCode statusCode )
	{
		mReply = "Failed: " + statusCode;
	}

	private void Event_ServerGetLeaderboardEntries_Failed( ServerInterface.StatusCode statusCode )
	{
		mReply = "Failed: " + statusCode;
	}

	private void Event_ServerGetMessageList_Failed( ServerInterface.StatusCode statusCode )
	{
		mReply = "Failed: " + statusCode;
	}
}
