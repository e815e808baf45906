/*
 * Draws the test boot main menu: a login ID field saved through PlayerPrefs and a grid of buttons
 * that raise flow-transition events from Main to each test screen, plus player-data reset and a
 * frame-rate toggle. Awake reads the saved IDs, and OnDestroy hands the current values to
 * BelletraComponents.Instance.
 */
using UnityEngine;
using Belletra;

////////////////////////////////////////////////////////////////////////////////

//! 各テストへの遷移 テスト表示.
public class TestBoot_TestMain : TestBoot_TestBase
{
    //! Login情報の保存キー
    private const string PREFS_KEY_LOGIN_ID = "Test Login ID";
    //! Noah会員IDの保存キー
    private const string PREFS_KEY_NOAH_ID  = "Test Noah ID";

    /// <summary>
    /// These defaults are used when PlayerPrefs holds no saved value.
    /// </summary>
    private string mLoginId = string.Empty;
    private string mNoahId  = "0";

    ////////////////////////////////////////////////////////////////////////

    //! コンストラクタ.
    public TestBoot_TestMain()
    {
    }

    //! 起動.
    private void Awake()
    {
        mLoginId = PlayerPrefs.GetString( PREFS_KEY_LOGIN_ID, mLoginId );
        mNoahId  = PlayerPrefs.GetString( PREFS_KEY_NOAH_ID,  mNoahId  );

        // ログインIDが未設定なら初期値を設定する.
        if ( mLoginId == string.Empty )
        {
            // An empty login ID, whether unsaved or saved as empty, falls back to
            // SocialPlatform.AltId; this fallback is not written back to PlayerPrefs unless the
            // field is edited.
            mLoginId = SocialPlatform.AltId;
        }
    }

    //! 有効.
    private void OnEnable()
    {
        // The menu is drawn only while IsExecuting is false.
        this.IsExecuting = false;
    }

    //! 無効.
    private void OnDisable()
    {
    }

    //! 破棄.
    private void OnDestroy()
    {
        var belletraC = BelletraComponents.Instance;
        if ( null != belletraC )
        {
            // The IDs are copied only if the components instance exists, so what was typed here is
            // carried into later flows.
            belletraC.TestLoginId = mLoginId;
            belletraC.TestNoahId  = mNoahId;
        }
    }

    //! GUI表示.
    private void OnGUI()
    {
        if(this.IsExecuting)
        {
            return;
        }

        // cursor is the row index: each increment moves down one row, and the double increment
        // after the ID field leaves one row blank.
        int cursor = 1;

        CustomGUI.Label( TextRect(0,cursor),"Login ID" );
        ++cursor;
        {
            string loginIdTmp = mLoginId;
            mLoginId = CustomGUI.TextField( TextRect(0,cursor), loginIdTmp );
            // Saving only when the text changed keeps PlayerPrefs from being written on every GUI
            // event.
            if ( loginIdTmp != mLoginId )
            {
                PlayerPrefs.SetString( PREFS_KEY_LOGIN_ID, mLoginId );
            }
        }
        ++cursor;

        ++cursor;
        // アプリのゲーム本体へ.
        if(CustomGUI.Button(ButtonRect(0, cursor), "Go Game"))
        {
            // Each button raises the transition event with the current flow and the target flow.
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.Main, TestBootState.emFlow.GoGame });
        }
        if(CustomGUI.Button(ButtonRect(1, cursor), "Test Server"))
        {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.Main, TestBootState.emFlow.Server });
        }
        // Texture.
        if(CustomGUI.Button(ButtonRect(2, cursor), "Test Texture"))
        {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.Main, TestBootState.emFlow.Texture });
        }
        ++cursor;
        // アセットバンドル.
        if(CustomGUI.Button(ButtonRect(0, cursor), "Test AssetBundle"))
        {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.Main, TestBootState.emFlow.AssetBundle });
        }
        if (CustomGUI.Button(ButtonRect(1, cursor), "Test NGWORD"))
        {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.Main, TestBootState.emFlow.NgWord });
        }
        // プレイヤーデータの消去
        if (CustomGUI.Button(ButtonRect(2, cursor), "Reset Player Data"))
        {
            // This clears stored player data and stays on this menu.
            PropertyStore.Clear();
        }
        ++cursor;
        // Noahサーバへの接続
        if (CustomGUI.Button(ButtonRect(0, cursor), "Test Noah"))
        {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.Main, TestBootState.emFlow.Noah });
        }
        // Pnoteサーバへの接続
        if (CustomGUI.Button(ButtonRect(1, cursor), "Test Pnote"))
        {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.Main, TestBootState.emFlow.Pnote });
        }
        // アイテム購入サーバへの接続
        if (CustomGUI.Button(ButtonRect(2, cursor), "Test Purchase"))
        {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.Main, TestBootState.emFlow.Purchase });
        }
        ++cursor;
        // テスト用キーボード
        if (CustomGUI.Button(ButtonRect(0, cursor), "Test Keyboard"))
        {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.Main, TestBootState.emFlow.Keyboard });
        }
        if (CustomGUI.Button(ButtonRect(1, cursor), "Test Rsa"))
        {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.Main, TestBootState.emFlow.Rsa });
        }
        // FPSの切り替え.
        if(CustomGUI.Button(ButtonRect(2, cursor), Application.targetFrameRate.ToString()))
        {
            // Each press cycles 30, 60, then -1; any other value, such as the default, goes to 30,
            // and the button label shows the current value.
            if(Application.targetFrameRate == 30)
            {
                Application.targetFrameRate = 60;
            }
            else if(Application.targetFrameRate == 60)
            {
                Application.targetFrameRate = -1;
            }
            else
            {
                Application.targetFrameRate = 30;
            }
        }
        ++cursor;
        // ビルド時間を画面に表示しておきます.
        string dateText = Utility.GetDayStringFromUNIXTime(Env.BuildTime);
        string timeText = Utility.GetTimeStringFromUNIXTime(Env.BuildTime);
        // The label is 800 by 50 at column 0 of the current row, and its second line shows the
        // device model.
        CustomGUI.Label(new Rect(ButtonX(0), ButtonY(cursor), 800, 50), "buildTime:" + dateText + "  " + timeText + "\ndeviceModel:[" + SystemInfo.deviceModel + "]" );
    }
}
