/*
 * Debug screen for the Noah banner and NoahParty plugin calls, drawn with Belletra.CustomGUI in
 * rows of up to three controls. The banner rows send the user ID, an offer, a banner effect, and
 * 320x50 or 640x100 banners placed at the typed X and Y. The party rows set up NoahPartyHandler,
 * toggle debug mode, sign in, set a GUID and user name, and open the party view. Labels show the
 * Noah ID read in Awake, the screen size and the party plugin's status.
 */
using UnityEngine;
using System.Collections;
using System.Reflection.Emit;

//----------------------------------------------------------------
//TestBoot_TestNoah : Noah   
//----------------------------------------------------------------
public class TestBoot_TestNoah : TestBoot_TestBase
{

    // --------------------------------------------------
    // メンバ変数
    // --------------------------------------------------
    private string  m_textX = "0";
    private string  m_textY = "0";
    /// <summary>
    /// Index cast to NoahUnity.Noah.BannerEffect; it only ever holds 0 or 1.
    /// </summary>
    private int     m_effect;
    private string  m_noahId;
    private string  m_userId = "GUIDtest";

    /// <summary>
    /// Local copy of the debug flag sent to NoahParty, starting false.
    /// </summary>
    private bool    m_isDebug;

    // --------------------------------------------------
    // バナー系のテスト
    // --------------------------------------------------
    private void Awake()
    {
        // The banner position fields start at "0", so the banner buttons have a number to read on
        // the first press.
        m_textX = "0";
        m_textY = "0";
        m_effect = 0;
        // The Noah ID is read only here, so the label shows this value for the life of the screen.
        m_noahId = NoahUnity.Noah.Instance.GetNoahID();
        NoahUnity.Noah.Instance.SetGUID(m_userId);
    }

    void OnGUI()
    {
        // ButtonRect places a button by its slot in the row (0 to 2) and the row number.
        int row = 1;
        if (Belletra.CustomGUI.Button(ButtonRect(0, row), "Back"))
        {
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, TestBootState.emFlow.Noah, TestBootState.emFlow.Main);
        }

        row++;
        if (Belletra.CustomGUI.Button(ButtonRect(0, row), "SetGUID"))
        {
            // Sends the current User ID field, so edits made in that field take effect only when
            // this is pressed.
            NoahUnity.Noah.Instance.SetGUID(m_userId);
        }
        if (Belletra.CustomGUI.Button(ButtonRect(1, row), "Offer"))
        {
            NoahUnity.Noah.Instance.Offer(m_userId, NoahUnity.Noah.Orientation.OTHER_INTENT_GAME);
        }
        // The button label shows the effect in use before this frame's click.
        NoahUnity.Noah.BannerEffect effect = (NoahUnity.Noah.BannerEffect)m_effect;
        if (Belletra.CustomGUI.Button(ButtonRect(2, row), "Effect[" + effect + "]"))
        {
            // Adding 1 and masking with 1 alternates the value: 0 becomes 1 and 1 becomes 0, and
            // the new effect is sent right away.
            m_effect = (m_effect + 1) & 1;
            effect = (NoahUnity.Noah.BannerEffect)m_effect;
            NoahUnity.Noah.Instance.SetBannerEffect(effect);
        }

        row++;
        // An X or Y field that holds text that is not a number, such as an empty field, counts as 0.
        float x, y;
        float.TryParse(m_textX, out x);
        float.TryParse(m_textY, out y);
        if (Belletra.CustomGUI.Button(ButtonRect(0, row), "Banner"))
        {
            NoahUnity.Noah.Instance.ShowBannerView(NoahUnity.Noah.BannerSize.SIZE_320x50,
                        x, y);
        }

        if (Belletra.CustomGUI.Button(ButtonRect(1, row), "Banner 2x"))
        {
            NoahUnity.Noah.Instance.ShowBannerView(NoahUnity.Noah.BannerSize.SIZE_640x100,
                        x, y);
        }
        if (Belletra.CustomGUI.Button(ButtonRect(2, row), "Banner Close"))
        {
            NoahUnity.Noah.Instance.CloseBanner();
        }

        row++;
        Belletra.CustomGUI.Label(ButtonRect(0, row), "Banner XY");
        m_textX = Belletra.CustomGUI.TextField(ButtonRect(1, row), m_textX);
        m_textY = Belletra.CustomGUI.TextField(ButtonRect(2, row), m_textY);

        row++;
        Belletra.CustomGUI.Label(ButtonRect(0, row), "User ID");
        m_userId = Belletra.CustomGUI.TextField(ButtonRect(1, row), m_userId);
        row++;
        Belletra.CustomGUI.Label(ButtonRect(0, row),
            "Noah ID:" + m_noahId + "\n" +
            "Screen Width:" + Screen.width + " Height:" + Screen.height);

        row++;
        if (Belletra.CustomGUI.Button(ButtonRect(0, row), "Setup"))
        {
            NoahPartyHandler.Instance.Setup();
            NoahUnity.NoahParty.Instance.playCallback = PlayCallBack;
        }
        if (Belletra.CustomGUI.Button(ButtonRect(1, row), "Debug Mode"))
        {
            // The first press sends true, since m_isDebug starts false.
            m_isDebug = !m_isDebug;
            NoahUnity.NoahParty.Instance.SetDebugMode(m_isDebug);
        }
        if (Belletra.CustomGUI.Button(ButtonRect(2, row), "SignIn"))
        {
            NoahUnity.NoahParty.Instance.Signin(SigninCallBack);
        }
        row++;
        if (Belletra.CustomGUI.Button(ButtonRect(0, row), "SetGUID"))
        {
            // Uses the fixed string GUID rather than the User ID field, which only the banner
            // row's SetGUID sends.
            NoahUnity.NoahParty.Instance.SetGUID("GUID");
        }
        if (Belletra.CustomGUI.Button(ButtonRect(1, row), "SetGameUserName"))
        {
            NoahUnity.NoahParty.Instance.SetGameUserName("FromTestNoah");
        }
        if (Belletra.CustomGUI.Button(ButtonRect(2, row), "ShowNoahPartyView"))
        {
            NoahUnity.NoahParty.Instance.ShowNoahPartyView(NoahUnity.NoahPartyPlugin.NoahPartyDisplayOption.BADGE_GAMES_TAB, null);
        }
        row++;
        // Rebuilt on every OnGUI call, so the ready flag and handler values are current each
        // frame.
        Belletra.CustomGUI.Label(TextRect(0, row),
            "sdk version:" + NoahUnity.NoahParty.Instance.GetSDKVersion() +
            " / debug mode:" + m_isDebug +
            " / is ready:" + NoahUnity.NoahParty.Instance.IsReady() +
            "\nclientID:" + NoahPartyHandler.Instance.ClientID + 
            "\nclientSecret:" + NoahPartyHandler.Instance.ClientSecret + 
            "\ngameID:" + NoahPartyHandler.Instance.GameID);
    }

    private void SigninCallBack(string arg)
    {
    }

    private void PlayCallBack(Hashtable hashtable)
    {
        string strLog = string.Empty;
        foreach(DictionaryEntry entry in hashtable)
        {
            strLog += entry.Key + " = " + entry.Value + "\n";
        }
    }

}
