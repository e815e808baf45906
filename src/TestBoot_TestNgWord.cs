/*
 * Debug screen that drives Belletra.NGWordManager by hand: buttons load the word list from a
 * resource path or from the server, a text field feeds Check, and labels show the last check
 * result, the registered word count and whether a list is loaded. Back raises the transition event
 * from the NgWord flow to Main.
 */
using UnityEngine;
using System.Collections.Generic;

/****************************************************************
  TestBoot_TestNgWord
  Description : NG   
                                   
 ****************************************************************/

//----------------------------------------------------------------
// TestBoot_TestNgWord : 実機チェック用テンプレート
//----------------------------------------------------------------
public class TestBoot_TestNgWord : TestBoot_TestBase
{
    // --------------------------------------------------
    // メンバ変数
    // --------------------------------------------------
    string mResult;
    string mInputText;


    
 
    
    bool mLog;
    public TestBoot_TestNgWord()
    {
    }
    
    void Awake()
    {
        // Both start empty so the text field and the result label have a string on the first OnGUI
        // call.
        mResult = string.Empty;
        mInputText = string.Empty;
    }

    /// <summary>
    /// Immediate-mode GUI: every call redraws all controls and reassigns mInputText from the text
    /// field, which is how typed text persists; mButtonWidth from TestBoot_TestBase serves as the y
    /// position of the input row and as the result label's height.
    /// </summary>
    void OnGUI() 
    {
        //--------------------------------------------------------
        // Back : イベント スタート に戻る
        //--------------------------------------------------------
        if (GUI.Button(new Rect(0,0, 120, 100), "Back")) {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, TestBootState.emFlow.NgWord, TestBootState.emFlow.Main);
        }

        //--------------------------------------------------------
        // LoadFromResources
        //--------------------------------------------------------
        if( GUI.Button(new Rect(0, 100, 200, 100), "Load from Resources") )
        {
            Belletra.NGWordManager.Instance.LoadFromResources("test/ngword");
        }

        //--------------------------------------------------------
        // LoadFromServer
        //--------------------------------------------------------
        if( GUI.Button(new Rect(0, 200, 200, 100), "Load from Server") )
        {
            Belletra.NGWordManager.Instance.LoadFromServer(true);
        }

        //--------------------------------------------------------
        // InputText
        //--------------------------------------------------------
        mInputText = GUI.TextField( new Rect(0, mButtonWidth, 200, 100), mInputText);

        //--------------------------------------------------------
        // チェック
        //--------------------------------------------------------
        if (GUI.Button(new Rect(200, mButtonWidth, 100, 100), "Check")) {
            string result = string.Empty;
            // A true return is shown as containing an NG word and false as legal text; result,
            // filled through the out parameter, is shown in both cases.
            if (Belletra.NGWordManager.Instance.Check(mInputText, out result))
                mResult = "Check : Contains NG word!!! : [" + result + "]";
            else
                mResult = "Check : Legal text : [" + result + "]"; 
        }

        //--------------------------------------------------------
        // 結果表示
        //--------------------------------------------------------
        GUI.Label(new Rect( 0, 500, 400, mButtonWidth), "Result : " + mResult);

		//--------------------------------------------------------------------------
		// 登録されているNGWord数
		//--------------------------------------------------------------------------
        GUI.Label(new Rect( 0, 600, 200, 50), "HashSet.Count=" + Belletra.NGWordManager.Instance.GetRegisteredCount());

		//--------------------------------------------------------------------------
		// NGWordをロードしているかどうか
		//--------------------------------------------------------------------------
        GUI.Label(new Rect( 0, 700, 200, 50), "isLoaded : " + Belletra.NGWordManager.Instance.isLoaded);
    }
}
