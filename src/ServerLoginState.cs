using System;


/// <summary>
/// サーバーログイン情報格納クラス
/// </summary>
public class ServerLoginState
{
	/// <summary>
	/// 初期化.
	/// </summary>
	public ServerLoginState()
	{
        // A new state starts logged out: no session, seqNum 0 and secureValue 1, so isSecure reads
        // true until secureValue is changed.
        m_loginId			= null;
		m_noahId			= null;
		sessionId			= null;
		seqNum				= 0;
        secureValue = 1;
        m_nickName = null;
        m_agreementFlg = false;

		// Building a state also calls SocialPlatform.ResetLogin, so creating one is not free of
		// side effects.
		SocialPlatform.ResetLogin();
	}

    /// <summary>
    /// ログインしているか.
    /// </summary>
    public bool IsLoggedIn
    {
        // A null and an empty session id both count as logged out.
        get { return ((sessionId != null) && (String.Empty != sessionId)); }
    }

	/// <summary>
	/// 初プレイか
	/// </summary>
	public bool IsFirstPlay
	{
        get {
            // A null or empty nickname counts as first play.
            bool ret = (m_nickName == null) || (m_nickName == String.Empty);
            return ret;
        }
	}

	/// <summary>
	/// セッションID
	/// </summary>
	public string sessionId
	{
		get { return m_sessionId; }
		set { m_sessionId = value; }
	}

    /// <summary>
    /// 伝文ヘッダ「Response Secure量」プロパティ
    /// </summary>
    public int secureValue { get; set; }

    /// <summary>
    /// 暗号化(Encrypt)及びチェックサム(Hash)が適用されているかどうか
    /// </summary>
    public bool isSecure
    {
        get { return (1 == secureValue); }
    }

	/// <summary>
	/// 伝文ID
	/// </summary>
	public ulong seqNum
	{
		get { return m_seqNum; }
		set { m_seqNum = value; }
	}

    /// <summary>
    /// サーバー側バージョン文字列
    /// </summary>
    public string serverVersion { get; set; }

    /// <summary>
    /// サーバー側バージョン数値
    /// </summary>
    public int serverVersionValue { get; set; }

    /// <summary>
    /// サーバー最終時間
    /// </summary>
    public long serverLastTime { get; set; }

    /// <summary>
    /// ゲームデータを持っていない場合
    /// </summary>
    public bool IsNoGameData
    {
        // Depends on the login id only; the session id plays no part.
        get { return string.IsNullOrEmpty(m_loginId); }
    }

	/// <summary>
	/// サーバの運用が終了したか
	/// </summary>
    public bool IsServiceEnd
    {
        get {
            // Only the exact value 1 means ended; any other value, including the default 0, reads
            // as still running.
            bool ret = (serviceStatus == 1);
            return ret;
        }
    }

	/// <summary>
	/// サーバーへの返金に対応しているか
	/// </summary>
    public bool IsEnableRefund
    {
        get {
            // Only exactly 1 enables refunds; 0 and every other value disable them.
            bool ret = (refundStatus == 1);
            return ret;
        }
    }

	/// <summary>
	/// 全サービスが終了しているか
	/// </summary>
	public bool IsAllServiceFinish
	{
		get
		{
			// Compares the device's local clock to a fixed cutoff, so changing the device time or
			// time zone changes the result.
			DateTime now = System.DateTime.Now;
			DateTime end = new DateTime (2016, 10, 31, 18, 00, 00);
			bool ret = (now >= end) ? true : false;
			return ret;
		}
	}

    //*************************************************************************
    // メンバ変数
    //*************************************************************************
    public string m_loginId;			///< ログインID

    public string m_userId;
	public string m_noahId;				///< ノアID

    string m_sessionId;					///< セッションID		
    ulong m_seqNum;						///< 伝文ID

	public string m_nickName;			///< ローカルユーザー名

    //規約に同意しているか
    public bool m_agreementFlg;

    public string transferCode;           ///< 引き継ぎコード

    public int numBuyRedRings;
    public int refundStatus;			///< サーバへの返金に対応しているかどうか
	public int serviceStatus;			///< サーバの運用が終了しているかどうか
}
