/*
 * Test screen for in-app purchase calls. OnEnable picks a licence key by server type and
 * initializes Purchase. OnGUI offers buttons to request product info, set receipt callbacks, read
 * one product's info, pay and delete purchase prefs. Six editable product ids come from
 * PlayerPrefs in Awake, falling back to a numbered default. Back writes them back before Purchase
 * is released and the transition to Main is raised. A target index field picks the product that
 * GetProduct and Payment act on.
 */
using UnityEngine;
using System.Collections.Generic;

using Belletra;
using XeLib;

/// <summary>
/// TestBoot_Purchase
/// テストメニューより起動する内部テスト用テストスクリプト.
/// 購入確認用.
/// </summary>
public class TestBoot_TestPurchase : TestBoot_TestBase
{
	/// <summary>
	/// Awake, Back and the six fixed text fields below all assume exactly this many products.
	/// </summary>
	private const int PRODUCT_COUNT = 6;

	private string mTargetIndex;
	private string mResult;

	private PurchaseProductInfo mProductInfo;

	private bool mLog;
	private bool mSetDelegate;
	private List<string> mProductList;
	
	void Awake()
	{
		mSetDelegate = false;
		mLog = true;
		mProductList = new List<string>();
		for( int i=0; i < PRODUCT_COUNT; i++ )
		{
			string key = GetPrefKey( i );
			// A saved id wins; with none saved, index i gets the default id with i appended.
			string product = PlayerPrefs.GetString( key, "com.example.sampleapp.test.rsr_pack"+i );
			mProductList.Add( product );
		}
	}

	void OnEnable()
	{
		// RELEASE and APPLICATION share one key; every other server type uses the other one.
		switch( Env.actionServerType )
		{
		case Env.ActionServerType.RELEASE:
		case Env.ActionServerType.APPLICATION:
			Purchase.licenceKey = "YOUR_RELEASE_LICENSE_KEY";
			break;
		default:
			Purchase.licenceKey = "YOUR_DEVELOPMENT_LICENSE_KEY";
			break;
		}

		Purchase.Initialize();

		// Each enable resets the target to product 0 and clears the shown result and product info.
		mTargetIndex = "0";
		mResult = string.Empty;
		mProductInfo = null;
	}

	private void OnDisable()
	{
	}

	private void OnGUI()
	{
		/** Label */
		
		// Check tittle.
		GUI.Label( GuiRect( 0, 5, 30, 5 ), "Test Purchase" );

		// Unsent receipt count.
		GUI.Label( GuiRect( 50, 5, 30, 5 ), "Unsent:" + Purchase.GetUnsentReceiptCount() );
		

		/** Button */

		// Back.
		if( GUI.Button( GuiRect( 0, 8, 30, 5 ), "Back" ) )
		{
			for( int i=0; i < PRODUCT_COUNT; i++ )
			{
				PlayerPrefs.SetString( GetPrefKey(i), mProductList[i] );
			}
			PlayerPrefs.Save();

			Purchase.Release();
			EventDispatch.GenerateEvent( TestBootState.TransitionFlowEventName, new object[]{ TestBootState.emFlow.Purchase, TestBootState.emFlow.Main } );
		}

		// Log
		if( GUI.Button( GuiRect( 70, 8, 30, 5 ), "Log : " + mLog ) )
		{
			mLog = mLog ? false : true;
			BelletraPlatformSettings.Instance.EnableLog( mLog );
		}

		// Test 1
		if( GUI.Button( GuiRect( 70, 13, 30, 5 ), "Test1" ) )
		{
			Purchase.Test1();
		}

		// Test 2
		if( GUI.Button( GuiRect( 70, 18, 30, 5 ), "Test2" ) )
		{
			Purchase.Test2();
		}
	
		if( GUI.Button( GuiRect( 0, 15, 30, 5 ), "RequestProduct" ) )
		{
			Purchase.RequestProductInfo( mProductList.ToArray() );
		}

		// Product callback ready.
		if( ! mSetDelegate )
		{
			// The button disappears once pressed, and mSetDelegate is not reset in OnEnable, so
			// the callbacks are set at most once per component instance.
			if( GUI.Button( GuiRect( 30, 15, 30, 5 ), "SetDelegate" ) )
			{
				mSetDelegate = true;
				Purchase.SetReceiptDelegate( ReceiptSender, ReceiptWatcher, ConsumeCheck );
			}
		}

		// Delete prefs.
		if( GUI.Button( GuiRect( 70, 25, 30, 5 ), "Delete Prefs" ) )
		{
			Purchase.DeletePrefs();
		}

		/** TextField */
		string tmp = mTargetIndex;
		// An edit that does not parse as an index of the product list is rolled back to the
		// previous text, so the index text always does. Clearing the field keeps the old value.
		mTargetIndex = GUI.TextField( GuiRect( 0, 20, 30, 5 ), mTargetIndex );
		int xx = 0;
		if( ! int.TryParse( mTargetIndex, out xx ) || xx < 0 || xx >= mProductList.Count )
		{
			mTargetIndex = tmp;
		}

		/** Product request */
		// Ref prduct info.
		if( GUI.Button( GuiRect( 30, 20, 30, 5 ), "GetProduct" ) )
		{
			// int.Parse cannot fail here, because the field check above keeps mTargetIndex a valid
			// list index. A null result leaves the previous result text in place.
			mProductInfo = Purchase.GetProductInfo( mProductList[ int.Parse( mTargetIndex ) ] );
			if( mProductInfo != null )
			{
				mResult = mProductInfo.ToString();
			}
			else
			{
				// MEMO : Cached nothing.
			}
		}
		// Payment.
		if( GUI.Button( GuiRect( 30, 25, 30, 5 ), "Payment" ) )
		{
			Purchase.Payment( mProductList[ int.Parse( mTargetIndex ) ] );
		}
	
		/** Product Text */
		int y = 30;
		mProductList[0] = GUI.TextField( GuiRect( 10, y, 95, 5 ), mProductList[0] );
		mProductList[1] = GUI.TextField( GuiRect( 10, y+5, 95, 5 ), mProductList[1] );
		mProductList[2] = GUI.TextField( GuiRect( 10, y+10, 95, 5 ), mProductList[2] );
		mProductList[3] = GUI.TextField( GuiRect( 10, y+15, 95, 5 ), mProductList[3] );
		mProductList[4] = GUI.TextField( GuiRect( 10, y+20, 95, 5 ), mProductList[4] );
		mProductList[5] = GUI.TextField( GuiRect( 10, y+25, 95, 5 ), mProductList[5] );

		/** Result Label */
		y += 30;
		GUI.Label( GuiRect( 0, y, 100, 5 ), "Result : " );
		GUI.TextArea( GuiRect( 0, y+5, 100, 20 ), mResult );

		/** Status */
		GUI.Label( GuiRect( 0, y+25, 50, 5 ), "State : " + Purchase.state );
		GUI.Label( GuiRect( 50, y+25, 50, 5 ), "ErrorCode : " + Purchase.errorCode );
	}

	/// <summary>
	/// Takes percentages of the screen. On a 1080x1920 screen, GuiRect(30, 20, 30, 5) gives x 324,
	/// y 384, width 324 and height 96.
	/// </summary>
	private Rect GuiRect( int x, int y, int w, int h )
	{
		float rx = (float)x / 100.0f;
		float ry = (float)y / 100.0f;
		float rw = (float)w / 100.0f;
		float rh = (float)h / 100.0f;
		return new Rect( rx * Screen.width, ry * Screen.height, rw * Screen.width, rh * Screen.height );
	}

	private string GetPrefKey( int productIndex )
	{
		// The index is zero-padded to two digits, so index 3 gives Purchase.Product[03].
		return "Purchase.Product[" + productIndex.ToString( "D2" ) + "]";
	}

	// Test delegate
	private void ReceiptSender( PurchaseReceipt receipt )
	{
		mResult = "Sending receipt...";
	}

	private PurchaseReceiptResult ReceiptWatcher()
	{
		mResult = "Complete to send receipt";
		// Always reports success, so every sent receipt counts as succeeded.
		return PurchaseReceiptResult.Succeeded;
	}

	private bool ConsumeCheck( PurchaseReceiptResult result )
	{
		// Approves consumption for every result.
		return true;
	}
}
