/*
 * Shows one test screen at a time by activating or deactivating the GameObject of the matching
 * serialized screen component. Start registers for the transition event and shows Main. Each
 * transition event carries a previous and a next emFlow, and its handler hides the first before
 * showing the second. A flow with no screen of its own, such as GoGame, raises TestBootRoot's
 * destroy event instead.
 */
using UnityEngine;

using Belletra;

/// <summary>
/// TestBootState
/// テストメニューより起動する内部テスト用テストスクリプト.
/// メニュー画面制御用クラス.
/// </summary>
public class TestBootState : MonoBehaviour
{
	/// <summary>
	/// 名称
	/// </summary>
	public enum emFlow
	{
		/// <summary>
		/// GoGame has no screen field, so EnableFlow sends it to the default branch.
		/// </summary>
		GoGame = 0,
		Main,
		Server,
		Texture,
		AssetBundle,
		Rsa,
		Purchase,
		NgWord,
		Noah,
		Pnote,
		Keyboard,
	}

	/// <summary>
	/// EnableFlow dereferences each of these fields, so every flow that can be reached needs one
	/// assigned in the inspector.
	/// </summary>
	[SerializeField]
	private TestBoot_TestBase	mTestMain;
	[SerializeField]
	private TestBoot_TestBase	mTestServer;
	[SerializeField]
	private TestBoot_TestBase	mTestTexture;
	[SerializeField]
	private TestBoot_TestBase	mTestAssetBundle;
	[SerializeField]
	private TestBoot_TestRsa		mTestRsa;
	[SerializeField]
	private TestBoot_TestPurchase	mTestPurchase;
	[SerializeField]
	private TestBoot_TestNgWord	mTestNgWord;
	[SerializeField]
	private TestBoot_TestNoah	mTestNoah;
	[SerializeField]
	private TestBoot_TestPnote	mTestPnote;
	[SerializeField]
	private TestBoot_TestKeyboard	mTestKeyboard;

	/**********/
	// event
	/**********/
	public static readonly string TransitionFlowEventName	= "OnTestBootNextFlow";

	/// <summary>
	/// 開始.
	/// </summary>
	private void Start()
	{
		EventDispatch.RegisterInterest( TransitionFlowEventName, this );

		EnableFlow( emFlow.Main, true );
	}

	/// <summary>
	/// 破棄時の処理.
	/// </summary>
	private void OnDestroy()
	{
		EventDispatch.UnregisterInterest( TransitionFlowEventName , this );
	}

	/// <summary>
	/// Either value of enable reaches the default branch for a flow without a case. So hiding
	/// GoGame as the previous flow also raises the destroy event.
	/// </summary>
	private void EnableFlow( emFlow flow, bool enable )
	{
		switch( flow )
		{
		case emFlow.Main:
			mTestMain.gameObject.SetActive( enable );
			break;
		case emFlow.Server:
			mTestServer.gameObject.SetActive( enable );
			break;
		case emFlow.Texture:
			mTestTexture.gameObject.SetActive( enable );
			break;
		case emFlow.AssetBundle:
			mTestAssetBundle.gameObject.SetActive( enable );
			break;
		case emFlow.Rsa:
			mTestRsa.gameObject.SetActive( enable );
			break;
		case emFlow.Purchase:
			mTestPurchase.gameObject.SetActive( enable );
			break;
		case emFlow.NgWord:
			mTestNgWord.gameObject.SetActive( enable );
			break;
		case emFlow.Noah:
			mTestNoah.gameObject.SetActive( enable );
			break;
		case emFlow.Pnote:
			mTestPnote.gameObject.SetActive( enable );
			break;
		case emFlow.Keyboard:
			mTestKeyboard.gameObject.SetActive( enable );
			break;
		default:
			EventDispatch.GenerateEvent( TestBootRoot.OnDestroyEventName );
			break;
		}
	}

    // From Event.
    private void Event_OnTestBootNextFlow( emFlow prevFlow, emFlow nextFlow )
    {
		// Hide first, then show: if both are the same flow, that screen ends up active.
		EnableFlow( prevFlow, false );
		EnableFlow( nextFlow, true );
	}
}
