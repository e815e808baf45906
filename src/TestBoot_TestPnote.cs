/*
 * Debug screen for Pnote: one button initializes it, passing true only when Env.actionServerType
 * is RELEASE, one registers the two typed IDs and one unregisters, while Back raises the
 * transition from Pnote to Main.
 */
using UnityEngine;
using Belletra;

public class TestBoot_TestPnote : TestBoot_TestBase
{
    // --------------------------------------------------
    // メンバ変数
    // --------------------------------------------------
    private string mGameUserId;

    private string mNoahId;




    public TestBoot_TestPnote()
    {
    }


    void Awake()
    {
        // Fields start with placeholder text so Register has a value to send before anything is
        // typed.
        mGameUserId = "GameUserId";
		mNoahId = "NoahId";
    }

    void OnGUI() 
    {
        //--------------------------------------------------------
        // Back : イベント スタート に戻る
        //--------------------------------------------------------
        if (GUI.Button(new Rect(0,0, 120, 100), "Back")) {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, TestBootState.emFlow.Pnote, TestBootState.emFlow.Main);
        }

        mGameUserId = GUI.TextField( new Rect(200, 100, 200, 100), mGameUserId );
        mNoahId = GUI.TextField( new Rect(200, 200, 200, 100), mNoahId );

        if( GUI.Button(new Rect(0, 100, 150, 100), "Init") )
        {
            Pnote.Initialize( Env.ActionServerType.RELEASE == Env.actionServerType );
        }

        if( GUI.Button(new Rect(0, 200, 150, 100), "Register") )
        {
            // Sends whatever the two text fields hold at the moment of the press.
            Pnote.Register( mGameUserId, mNoahId );
        }

        if( GUI.Button(new Rect(0, mButtonWidth, 150, 100), "Unregister") )
        {
            Pnote.Unregister();
        }
    }
}
