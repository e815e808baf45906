/*
 * Debug menu for exercising the Purchase API by hand. Awake fills six product IDs from
 * PlayerPrefs, falling back to generated test IDs. OnGUI draws nothing unless the Purchase debug
 * mode is active; in that mode it either opens the menu from Standby or draws the Main screen.
 * Opening initializes Purchase and registers the receipt callbacks, while closing writes the
 * edited IDs back to PlayerPrefs, releases Purchase and returns to Standby. Receipt sending is
 * tracked through the mNet request, which the sender and watcher callbacks share.
 */
using UnityEngine;
using System.Collections.Generic;
using XeLib;
using Belletra;

public class DebugPurchase : DebugBase
{
	/** 商品プロダクト数 */
	private const int PRODUCT_COUNT = 6;
	/** 詳細表示のスクロール位置 */
	private Vector2 mScrollPosi;
	/** 入力格納バッファ */
	private string mTargetIndex;
	/** 取得結果用 */
	private string mResult;
	/** 取得した商品情報 */
	private PurchaseProductInfo mProductInfo;

	private NetServerPurchase mNet ;
	// 状態
	private enum emState
	{
		Standby,	// 待機状態
		Main,		// メイン
	}

	private List<string> mProductList;
	private emState mCurrentState;
	// ==================================================
	// プロパティ
	// ==================================================

	/** インスタンス */
	private static DebugPurchase mInstance = null;
	public static DebugPurchase Instance{
		get{ return mInstance; }
	}

	// ==================================================
	// パブリック
	// ==================================================
	
	/** 初期化 */
	void Awake()
	{
		mInstance = this;
		
		// 商品リストを作成する
		mProductList = new List<string>();
		for (int i = 0; i < PRODUCT_COUNT; i++){
			string prefKey = GetPrefKey( i );
			// Default IDs end in the two-digit index; for example, index 3 gives
			// "jp.co.belletra.test.sdl.03".
			string productID = PlayerPrefs.GetString( prefKey , "jp.co.belletra.test.sdl." + (i).ToString("D2") );
			mProductList.Add( productID );
		}
	}
	
	// --------------------------------------------------
	/** 描画処理 */
	void OnGUI()
	{
		// Nothing is drawn, and Standby does not open the menu, unless IsMode reports the Purchase
		// mode.
		if( !IsMode(DebugBase.Mode.Purchase) ) return;
		
		switch( mCurrentState ){
		case emState.Standby:	OnGUI_Standby();	break;
		case emState.Main:		OnGUI_Main();		break;
		}
	}
	// --------------------------------------------------
	/** 待機状態の描画 */
	private void OnGUI_Standby()
	{
		OpenMenu();
	}
	
	// --------------------------------------------------
	/** メイン状態の描画 */
	private void OnGUI_Main()
	{
		CustomGUI.Box( new Rect(5,5,950,630) , string.Empty );
		
		// --------------------------------------------------
		// メニュー開始
		CustomGUI.BeginGroup( new Rect(5,100,mTextWidth,630) );
		if( CustomGUI.Button( ButtonRect(0,0) , "Exit" ) ){
			CloseMenu();
		}

		// リクエスト
		if( GUI.Button( GuiRect( 40,10,30,5 ) , "RequestProduct" ) ){
			Purchase.RequestProductInfo( mProductList.ToArray() );
		}

		// 先にインデックスを入力する
		string old = mTargetIndex;
		mTargetIndex = GUI.TextField( GuiRect( 0,20,30,5 ) , mTargetIndex );
		int num = 0;
		if( !int.TryParse( mTargetIndex , out num ) || num < 0 || num >= PRODUCT_COUNT ){
			mTargetIndex = old;
		}
		
		// 情報取得
		if( GUI.Button( GuiRect( 30,20,30,5 ) , "GetProduct" ) ){
			mProductInfo = Purchase.GetProductInfo( mProductList[ int.Parse(mTargetIndex) ] );
			if( mProductInfo != null ){
				mResult = mProductInfo.ToString();
			}
		}
		
		// 購入
		if( GUI.Button( GuiRect( 60,20,30,5 ) , "Payment" ) ){
			Purchase.Payment( mProductList[ int.Parse(mTargetIndex) ] );
		}

		// Six rows start at 30% of screen height, each 5% lower than the last. Edits go straight
		// into mProductList and are saved only by CloseMenu.
		int count = 30;
		mProductList[0] = GUI.TextField( GuiRect( 10 , count , 95 , 5 ) , mProductList[0] );	count += 5;
		mProductList[1] = GUI.TextField( GuiRect( 10 , count , 95 , 5 ) , mProductList[1] );	count += 5;
		mProductList[2] = GUI.TextField( GuiRect( 10 , count , 95 , 5 ) , mProductList[2] );	count += 5;
		mProductList[3] = GUI.TextField( GuiRect( 10 , count , 95 , 5 ) , mProductList[3] );	count += 5;
		mProductList[4] = GUI.TextField( GuiRect( 10 , count , 95 , 5 ) , mProductList[4] );	count += 5;
		mProductList[5] = GUI.TextField( GuiRect( 10 , count , 95 , 5 ) , mProductList[5] );	count += 5;

		// 結果表示
		GUI.Label( GuiRect(0,60,100,5) , "Result : " );
		GUI.TextArea( GuiRect(0,65,100,15) , mResult );
		GUI.Label( GuiRect(0,80,30,5) , "State : " + Purchase.state.ToString() );
		GUI.Label( GuiRect(30,80,30,5) , "ErrorCode : " + Purchase.errorCode.ToString() );
		GUI.Label( GuiRect(60,80,30,5) , "IsInitialized : " + Purchase.isInitialized.ToString() );

		CustomGUI.EndGroup();
	}


	// --------------------------------------------------
	// メニューを閉じる処理。切り替え処理。
	// --------------------------------------------------
	/** メニューを開く */
	private void OpenMenu()
	{
		DebugBase.SetMode( DebugBase.Mode.Purchase , true );	// ゲームを止める指示を出す。
		mCurrentState = emState.Main;							// 状態を遷移させる。
		
		// ここから、決済用のクラスをゲーム開始時に初期化処理を行う。
		Purchase.licenceKey = "YOUR_LICENSE_KEY_HERE";
		Purchase.Initialize();

		// Registers the sender, watcher and consume-check callbacks after Initialize; all three
		// are methods of this class.
		Purchase.SetReceiptDelegate( ReceiptSender , ReceiptWatcher , ConsumeCheck );
		
		// Resets the index to "0" so the validation and int.Parse in OnGUI_Main start from a valid
		// value.
		mTargetIndex = "0";
		mResult = string.Empty;
		mProductInfo = null;
	}

    // --------------------------------------------------
	/** メニューを閉じる */
	private void CloseMenu()
	{
		// パスを保存する
		for (int i = 0; i < PRODUCT_COUNT; i++) {
			// These keys match the ones read in Awake, so edited IDs carry over to the next run.
			PlayerPrefs.SetString( GetPrefKey(i) , mProductList[i] );
		}
		PlayerPrefs.Save();

		// Release follows the PlayerPrefs save, and ResetMode plus the Standby state end the
		// session that OpenMenu began.
		Purchase.Release();
		DebugBase.ResetMode(true);
	    mCurrentState = emState.Standby;
	}
	
	// --------------------------------------------------
	/** ゲーム開始時にメニューを開く */
	public void OpenMenuInGameStart()
	{
		if (mCurrentState == emState.Standby) {
			// 待機中の時のみメニューを開く
			OpenMenu();
		}
	}

	/// <summary>
	/// True while the Main screen is shown.
	/// </summary>
	public bool IsOpenMenu()
	{
		bool isActive = (mCurrentState != emState.Standby);
		return isActive;
	}
	
	// ==================================================
	// プライベート
	// ==================================================

	private Rect GuiRect( int x , int y , int w , int h )
	{
		// Arguments are percentages of the screen; on a 1000x800 screen, GuiRect(40,10,30,5) gives
		// x 400, y 80, width 300 and height 40.
		float xP = (float)x / 100.0f;
		float yP = (float)y / 100.0f;
		float wP = (float)w / 100.0f;
		float hP = (float)h / 100.0f;
		return new Rect( xP * Screen.width , yP * Screen.height , wP * Screen.width , hP * Screen.height );
	}

	private string GetPrefKey( int productIndex )
	{
		// Index 3 yields "Purchase.Product[03]".
		string ret = "Purchase.Product[" + productIndex.ToString("D2") + "]";
		return ret;
	}

	private void ReceiptSender( PurchaseReceipt receipt )
	{
		mResult = "Sending receipt...";
		// Replaces mNet on each receipt, so ReceiptWatcher always polls the latest request.
		mNet = new NetServerPurchase( receipt );
		mNet.Request();
	}

	private PurchaseReceiptResult ReceiptWatcher()
	{
		// Failure is checked before execution state; anything that is neither failed nor executing
		// counts as success and updates mResult.
		if(mNet.IsFailed()) return PurchaseReceiptResult.Error;
		if( mNet.IsExecuting() ) return PurchaseReceiptResult.Sending;
		mResult = "Complete to send receipt";
		return PurchaseReceiptResult.Succeeded;
	}

	private bool ConsumeCheck( PurchaseReceiptResult result )
	{
		// Returns true for every result.
		return true;
	}

}
