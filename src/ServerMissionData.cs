/*
 * Holds one mission's id, status code, clear grade, best score and rewards, and turns the status
 * code into new and cleared flags.
 */
using System.Collections.Generic;


public class ServerMissionData
{
    public ServerMissionData()
    {
        missionId           = 0;
        status              = 0;
        clearGrade			= 0;
        bestScore			= 0;
        // The reward list starts empty rather than null, so callers can iterate over it straight
        // away.
        incentiveList		= new List<ServerItemState>();
    }

    //-------------------------------------------------------------------------
    // メンバ変数
    //-------------------------------------------------------------------------

    /// <summary>
    /// ミッションID
    /// </summary>
    public int missionId { get; set; }

    /// <summary>
    /// ミッション状態
    /// </summary>
    public int status { get; set; }

	/// <summary>
	/// クリアグレード
	/// </summary>
	public int clearGrade { get; set; }

	/// <summary>
	/// ベストスコア
	/// </summary>
	public int bestScore { get; set; }

	/// <summary>
	/// 報酬情報
	/// </summary>
	public List<ServerItemState> incentiveList { get; set; }

//-------------------------------------------------------------------------

    /// <summary>
    /// 新規ミッション
    /// </summary>
    public bool IsNew
    {
        get {
            // Status 2 means new and status 1 means cleared (below); 0, the constructor default,
            // is neither.
            bool ret = (status == 2);
            return ret;
        }
    }

    /// <summary>
    /// クリア済みか.
    /// </summary>
    public bool IsCleard
    {
        get {
            bool ret = (status == 1);
            return ret;
        }
    }
}
