/*
 * Keeps one persistent Unity component that connects the Noah SDK at startup, suspends it and
 * reconnects it around app pauses, and closes it when destroyed. It also receives the SDK's
 * callbacks as string payloads. Each callback decodes its payload as JSON into a Hashtable, reads
 * the "result" entry as an integer, converts it to a Noah.ResultState and switches on it. Only a
 * few cases act: a commit is re-sent after NG_INVALID, the GUID is set after connecting when a
 * user id is known, and the banner flag follows banner-view results. The shared state is the
 * static instance, the banner flag, the user id and the commit retry counter.
 */
using UnityEngine;
using System.Collections;

using NoahUnity;

public class NoahHandler : MonoBehaviour, NoahHandlerInterface {

    public static string app_name    = string.Empty;
    /// <summary>
    /// The three credentials are static, so every instance shares them; Start and the resume branch
    /// of OnApplicationPause both pass them unchanged to Connect.
    /// </summary>
    public static string consumer_key= "YOUR_CONSUMER_KEY";
    public static string secret_key  = "YOUR_SECRET_KEY";
    public static string action_id   = "YOUR_ACTION_ID";

    /// <summary>
    /// Read once, when the class's statics are initialized; Start then hands it to SetDebugMode
    /// before connecting.
    /// </summary>
    public static bool noahDebug     = Belletra.Env.IsNoahDebugMode;

    /// <summary>
    /// Assigned in Start, not Awake, so Instance stays null until the first Start has run, and a
    /// later instance overwrites the reference.
    /// </summary>
    private static NoahHandler s_instance = null;
    public static NoahHandler Instance { get { return s_instance; } }

    /// <summary>
    /// ユーザーIDをセットします.
    /// </summary>
    /// <value>The user identifier.</value>
    public string UserId { set { m_userId = value;}}

    /// <summary>
    /// Becomes true only when OnBannerView reports NG_ALLREADY. It is reset to false in Start, on
    /// every pause or resume, and on an NG_TIMEOUT banner result.
    /// </summary>
    public bool IsOpenBanner { get; set; }

    private const int RETRY_COUNT = 3;
    /// <summary>
    /// Counts consecutive NG_INVALID commit results and is reset by OK, NG_ALLREADY or the end of
    /// the retries. For example, with RETRY_COUNT at 3, results 1 to 3 re-send Commit, and the
    /// fourth resets the counter to 0 without sending.
    /// </summary>
    private int m_retryCount;

    /// <summary>
    /// Empty means no user is known, and OnConnect then skips SetGUID. It can only be written,
    /// through the UserId setter.
    /// </summary>
    string m_userId = string.Empty;

    public void Awake()
    {
        // Keeps the object across scene loads, so callbacks still have a receiver and OnDestroy
        // does not close the connection on a scene change.
        DontDestroyOnLoad(this.gameObject);
    }

    public void Start()
    {
        s_instance = this;
        // Debug mode is set before Connect so that it already applies to the connection.
        Noah.Instance.SetDebugMode( noahDebug );
        Noah.Instance.Connect( consumer_key , secret_key , action_id );
        IsOpenBanner = false;
    }

    public void OnApplicationPause(bool pause) {
        if( pause ) {
            // The banner is closed before suspending; on return the SDK is resumed first and then
            // connected again with the same keys.
            NoahUnity.Noah.Instance.CloseBanner();
            NoahUnity.Noah.Instance.Suspend();
        } else {
            NoahUnity.Noah.Instance.Resume();
            NoahUnity.Noah.Instance.Connect( consumer_key , secret_key , action_id );
        }
        // Cleared in both branches, since a pause closes the banner and a resume starts with none
        // open.
        IsOpenBanner = false;
    }

    public void OnDestroy()
    {
        // Suspends and then closes; the object only reaches this when it is destroyed explicitly
        // or the application quits.
        Noah.Instance.Suspend();
        Noah.Instance.Close();
    }

    /// <summary>
    /// ユーザ毎の15分に1回呼ばれる想定のコールバック
    /// </summary>
    public void On15minutes()
    {
    }



    /// <summary>
    /// Noahサーバへポイント情報コミットの際のコールバック
    ///  
    /// </summary>
    /// <param name="arg">Arg.</param>
    public void OnCommit(string arg) {

        // A payload that does not decode to a Hashtable ends the callback with no state change;
        // every callback below repeats this guard.
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }


        // Expects the payload to carry a "result" entry.
        string rString = custom["result"].ToString();
        
        // The entry's text must be an integer, because int.Parse throws a FormatException
        // otherwise.
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));

        switch(result)
        {
        case Noah.ResultState.OK:
            m_retryCount = 0;
            break;

        case Noah.ResultState.NG_INVALID:
            m_retryCount++;

            // Uses <= rather than <, so three retries are sent after the first failure: counter
            // values 1, 2 and 3 send a retry and 4 does not.
            if(m_retryCount <= RETRY_COUNT) {
                //リトライ処理（3回まで）
                Noah.Instance.Commit(action_id);
            }
            else{
                // Giving up resets the count, so the next NG_INVALID series gets a fresh three
                // retries.
                m_retryCount = 0;
            }
            break;

        case Noah.ResultState.NG_ALLREADY:
            m_retryCount = 0;
            break;

        // Leaves the counter unchanged, so an unknown result neither ends nor extends a retry
        // series.
        case Noah.ResultState.UNKWOWN:
            break;
        }
    }


    /// <summary>
    /// AD-Noah 呼び出しのコールバック
    /// </summary>
    /// <param name="arg">Arg.</param>
    public void OnConnect(string arg) {
        
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }

        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));

        switch (result)
        {
            case Noah.ResultState.OK:
				
				break;
			
			case Noah.ResultState.NG_INVALID:
				break;
			
			case Noah.ResultState.NG_ALLREADY:
                // The GUID is set only on an NG_ALLREADY connect result and only when UserId was
                // assigned beforehand; an OK result does not set it.
                if( m_userId != string.Empty ) {
                    Noah.Instance.SetGUID(m_userId); //ユーザIDが設定されていたら値をセット
                }
				break;
        }
    }

    /// <summary>
    /// Noah GUID 削除 のコールバック
    /// </summary>
    /// <param name="arg">Arg.</param>
    public void OnDelete(string arg) {
        
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }
        
        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));

        // Every case is empty, so a delete result is parsed but changes no state.
        switch (result)
        {
        case Noah.ResultState.OK:
            break;

        case Noah.ResultState.NG_INVALID:
            break;

        case Noah.ResultState.NG_ALLREADY:
            break;
            
        }
    }

    /// <summary>
    /// ポイント取得のコールバック
    /// </summary>
    /// <param name="arg">Arg.</param>
    public void OnGetPoint(string arg) {
        
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }

        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));

        // Point results are parsed and then ignored in all cases.
        switch (result)
        {
        case Noah.ResultState.OK:
            break;
        case Noah.ResultState.NG_INVALID:
            break;
        case Noah.ResultState.NG_ALLREADY:
            break;

        }
    }


    /// <summary>
    /// Noah GUIDセット のコールバック
    /// </summary>
    /// <param name="arg">Arg.</param>
    public void OnGUID(string arg) {
        
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }

        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));

        // GUID-set results are parsed without effect, so OnConnect does not learn whether SetGUID
        // succeeded.
        switch (result)
        {
        case Noah.ResultState.OK:
            break;
        case Noah.ResultState.NG_INVALID:
            break;
        case Noah.ResultState.NG_ALLREADY:
            break;
        }
    }

    public void OnPurchased(string arg) {
        
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }
        
        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));
        
        
        
        // Purchase results are parsed with no handling for any case.
        switch (result)
        {
        case Noah.ResultState.OK:
            break;
        case Noah.ResultState.NG_INVALID:
            break;
        case Noah.ResultState.NG_ALLREADY:
            break;
        }
    }

    public void OnUsedPoint(string arg) {
        
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }
        
        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));
        
        
        
        switch (result)
        {
        case Noah.ResultState.OK:
            break;
        case Noah.ResultState.NG_INVALID:
            break;
        case Noah.ResultState.NG_ALLREADY:
            break;
        // NG_OVERFLOW and NG_BALANCE appear only in this callback, yet neither changes any state.
        case Noah.ResultState.NG_OVERFLOW:
            //ポイント上限超えコールバック
            break;
        case Noah.ResultState.NG_BALANCE:
            //ポイント残高不足コールバック
            break;
        }

    }


    public void OnBannerView(string arg)
    {
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }
        
        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));
        
        
        switch (result)
        {
            case Noah.ResultState.OK:
			    break;
			
			case Noah.ResultState.NG_INVALID:
				break;
			
			case Noah.ResultState.NG_ALLREADY:
                // IsOpenBanner changes only here and on NG_TIMEOUT; OK, NG_INVALID, NG_TRIAL and
                // NG_NETWORK leave it as it was.
                IsOpenBanner = true;
                break;

            case Noah.ResultState.NG_TRIAL:
                break;

            case Noah.ResultState.NG_TIMEOUT:
                IsOpenBanner = false;
                break;

            case Noah.ResultState.NG_NETWORK:
                break;

        }
    }

    public void OnReview(string arg) {
        
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }
        
        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));
        
        // Review results, including NG_TRIAL and NG_TIMEOUT, are parsed and ignored.
        switch (result)
        {
        case Noah.ResultState.OK:
            break;
        case Noah.ResultState.NG_INVALID:
            break;
        case Noah.ResultState.NG_ALLREADY:
            break;
        case Noah.ResultState.NG_TRIAL:
            break;
            
        case Noah.ResultState.NG_TIMEOUT:
            break;
        }
    }
    public void OnRewardView(string arg)
    {
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }
        
        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));
        
        
        
        // Reward-view results are parsed and ignored.
        switch (result)
        {
        case Noah.ResultState.OK:
            break;

        case Noah.ResultState.NG_INVALID:
            break;

        case Noah.ResultState.NG_ALLREADY:
            break;

        }
    }

    public void OnOffer(string arg)
    {
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }
        
        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));

        // Only NG_ALLREADY and NG_TIMEOUT are listed; any other value simply falls out of the
        // switch.
        switch (result)
        {
            case Noah.ResultState.NG_ALLREADY:
                break;
            case Noah.ResultState.NG_TIMEOUT:
                break;
        }
    }


    public void OnShop(string arg)
    {
        Hashtable custom = NewJSON.JsonDecode(arg) as Hashtable;
        if (custom == null)
        {
            return;
        }
        
        string rString = custom["result"].ToString();
        
        Noah.ResultState result = Noah.ConvertResultState(int.Parse(rString));

        // Handled like OnOffer: two listed cases, neither with any effect.
        switch (result)
        {
            case Noah.ResultState.NG_ALLREADY:
                break;
                
            case Noah.ResultState.NG_TIMEOUT:
                break;
        }
    }



   #region Unused interface
   //UnUsedCallback
    public void NoahBannerWallViewControllerDidFnish ( string arg ){ }
    /// <summary>
    /// Both banner-wall and offer-view dismissal callbacks have empty bodies, so closing those
    /// views leaves IsOpenBanner unchanged.
    /// </summary>
    public void NoahOfferViewControllerDidDisappear( string arg){}
    #endregion
}
