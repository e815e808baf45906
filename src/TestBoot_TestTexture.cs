using UnityEngine;
using System.IO;
using System.Text.RegularExpressions;

using Belletra;

/// <summary>
/// TestBoot_TestTexture
/// テストメニューより起動する内部テスト用テストスクリプト.
/// テクスチャ表示確認用.
/// </summary>
public class TestBoot_TestTexture : TestBoot_TestBase
{
	/// <summary>
	/// 表示先UITexture
	/// </summary>
	[SerializeField]
	UITexture		mUITexture;

	/// <summary>
	/// 番号入力用
	/// </summary>
	private string 	mText;

	/// <summary>
	/// リリースキー
	/// </summary>
	private string	mKey;

	/// <summary>
	/// 終了フラグ
	/// </summary>
	private bool	mIsExit;

	/// <summary>
	/// UI表示用
	/// </summary>
	private System.Action	mOnGUI				= null;

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
	}
	
	/// <summary>
	/// 開始.
	/// </summary>
	void OnEnable()
	{
		// Reset on every enable so a loading state or exit flag from a previous visit does not
		// carry over.
		IsExecuting = false;
		mText = "0";
		mKey = string.Empty;
		mIsExit = false;
		mOnGUI = OnGUI_Standby;

		// The texture stays hidden until a download succeeds.
		mUITexture.gameObject.SetActive(false);
	}

	/// <summary>
	/// 無効化時処理
	/// </summary>
	private void OnDisable()
	{
		mUITexture.gameObject.SetActive(false);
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
		if( mOnGUI != null ) { mOnGUI(); }
	}

	/// <summary>
	/// 通常処理
	/// </summary>
	private void OnGUI_Standby()
	{
		if( !IsExecuting )
		{
			// 戻る
			if( CustomGUI.Button( ButtonRect( 0, 1 ), "Back" ) )
			{
				// Back and Load share the unload-then-load path. mIsExit decides whether that path
				// ends in a new load or in returning to the main menu.
				mUITexture.mainTexture = null;
				mUITexture.gameObject.SetActive(false);
				// 終了
				mIsExit = true;
				IsExecuting = true;
				mOnGUI = OnGUI_UnloadTexture;
			}
			
			// テクスチャ読み込み
			if( CustomGUI.Button( ButtonRect( 1, 1 ), "Load" ) )
			{
				mUITexture.mainTexture = null;
				mUITexture.gameObject.SetActive(false);
				IsExecuting = true;
				mOnGUI = OnGUI_UnloadTexture;
			}

			// DL URL表示
			if( string.Empty != mKey )
			{
				string url = Env.MakeFileURL( mKey, true );
				CustomGUI.Label( TextRect( 0, 2 ), "Path:" + url );
			}

			// 入力
			CustomGUI.Label( TextRect( 0, 3 ), "ID:[YYXXXX:YY=Category,XXXX=Index]" );
			mText = CustomGUI.TextField( TextRect( 0, 4 ), mText );
			// Non-digit characters are stripped so the text handed to int.TryParse in
			// OnGUI_LoadTexture holds digits only.
			mText = Regex.Replace( mText, "[^0-9]", "" );
		}
		else
		{
			CustomGUI.Label( TextRect( 0, 1 ), "Now Loading..." );
		}
	}

	/// <summary>
	/// テクスチャ解放義中
	/// </summary>
	private void OnGUI_UnloadTexture()
	{
		// mKey is empty until the first Load, so nothing is unloaded on the first pass.
		if( string.Empty != mKey )
		{
			DLCManager.Instance.UnloadWithCancel( mKey );
		}

		mOnGUI = OnGUI_LoadTexture;
	}

	/// <summary>
	/// テクスチャ読み込み中
	/// </summary>
	private void OnGUI_LoadTexture()
	{
		// Waits frame after frame until DLCManager reports the cancel finished, then exits or
		// starts the next load.
		if( !DLCManager.Instance.IsCanceled() )
		{
			return;
		}

		if( mIsExit )
		{
			EventDispatch.GenerateEvent( TestBootState.TransitionFlowEventName, new object[]{ TestBootState.emFlow.Texture, TestBootState.emFlow.Main } );
			return;
		}

		// An empty or too long id loads nothing, as a failed load: the menu comes back.
		int id;
		IsExecuting = int.TryParse( mText, out id );
		if( IsExecuting )
		{
			mKey = DLCManager.Instance.Load( id, DidDownloadSuccess, DidDownloadFailure );
		}
		mOnGUI = OnGUI_Standby;
	}

	/// <summary>
	/// テクスチャ読み込み成功
	/// </summary>
	/// <param name="result">結果.</param>
	private void DidDownloadSuccess( AssetBundleResult result )
	{
		mUITexture.mainTexture = result.Texture;
		// Scale is half the texture's pixel size. For example, 512x256 shows as 256x128 local
		// units.
		mUITexture.transform.localScale = new Vector3(result.Texture.width/2f, result.Texture.height/2f, 0 );
		mUITexture.gameObject.SetActive(true);
		IsExecuting = false;
	}

	/// <summary>
	/// テクスチャ読み込み失敗
	/// </summary>
	/// <param name="result">結果.</param>
	private void DidDownloadFailure( AssetBundleResult result )
	{
		// Clearing the flag lets OnGUI_Standby draw the menu again.
		IsExecuting = false;
	}
}
