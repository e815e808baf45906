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
	/// Current screen. Each OnGUI_* method draws one screen and switches by assigning this field;
	/// the new screen draws from the next OnGUI call.
	/// </summary>
	private System.Action mOnGUI = null;

	/// <summary>
	/// 初期化処理
	/// </summary>
	private void OnEnable()
	{
		// Cleared on every enable so a flag left from a previous visit does not keep the menu
		// hidden.
		IsExecuting = false;
		mOnGUI = OnGUI_Main;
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
		// While IsExecuting is set nothing is drawn, Back included.
		if( IsExecuting ) { return; }

		if( mOnGUI != null ) { mOnGUI(); }
	}

	/// <summary>
	/// メイン画面用UI
	/// </summary>
	private void OnGUI_Main()
	{
		// ButtonRect takes a grid column and row. Row 0 stays empty on every screen here, and Back
		// always sits at column 0, row 1.
		if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
		{
			// Server is passed as the previous flow so TestBootState deactivates this object
			// before activating Main.
			EventDispatch.GenerateEvent( TestBootState.TransitionFlowEventName, new object[]{ TestBootState.emFlow.Server, TestBootState.emFlow.Main } );
		}

		if( CustomGUI.Button( ButtonRect( 0, 2 ), "Login" ) )
		{
			// Each category screen draws its own Back at the same spot, returning to OnGUI_Main.
			mOnGUI = OnGUI_Login;
		}

		// Column 1 places this beside Login: x = 10 + 1 * 305 = 315.
		if( CustomGUI.Button( ButtonRect( 1, 2 ), "Player" ) )
		{
			mOnGUI = OnGUI_Player;
		}

		// Rows are 55 pixels apart, so row 3 starts at y = 10 + 3 * 55 = 175.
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
	}

	/// <summary>
	/// ゲームサーバーログイン用
	/// </summary>
	private void OnGUI_Login_GameServerLogin()
	{
	}

	/// <summary>
	/// ログイン情報取得
	/// </summary>
	private void OnGUI_Login_GetInfomation()
	{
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
	}

	/// <summary>
	/// ルーレット結果取得
	/// </summary>
	private void OnGUI_Spin_CommitWheelSpin()
	{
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
	}

	/// <summary>
	/// ゲームのリザルト情報送信
	/// </summary>
	private void OnGUI_Game_PostGameResults()
	{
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
	}

	/// <summary>
	/// ウィークリーゲージ取得
	/// </summary>
	private void OnGUI_LeaderBoard_GetWeeklyLeaderboardEntries()
	{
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
	}

	/// <summary>
	/// ゲストにフレンドリクエスト送信
	/// </summary>
	private void OnGUI_Friend_SendInvite()
	{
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
	}

	/// <summary>
	/// メッセージ取得
	/// </summary>
	private void OnGUI_Message_GetMessageList()
	{
	}

	/// <summary>
	/// メッセージ確認
	/// </summary>
	private void OnGUI_Message_UpdateMessage()
	{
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
	}
}
