/*
 * Holds one mission map: its id, the player's location, its 3x3 map and land arrays, and its
 * missions. Start and goal distances are measured in mission indexes.
 */
using System.Collections.Generic;

/// <summary>
/// ミッションマップデータ
/// </summary>
public class ServerMissionMapData
{
    public ServerMissionMapData()
    {
        mapId               = 0;
        int mapX			= 3;
		int mapY			= 3;
        location            = 0;
        // Each array gets 3 * 3 = 9 zeroed cells.
        mapData				= new int[(mapX * mapY)];
        landData			= new int[(mapX * mapY)];
		missionList			= new List<ServerMissionData>();
    }

    /// <summary>
    /// ミッションマップID
    /// </summary>
    public int mapId { get; set; }

    /// <summary>
    /// プレイヤーの現在位置
    /// </summary>
    public int location { get; set; }

    /// <summary>
    /// マップデータ
    /// </summary>
    public int[] mapData { get; set; }

    /// <summary>
    /// 地面情報
    /// </summary>
    public int[] landData { get; set; }

    /// <summary>
    /// ミッション情報リスト
    /// </summary>
    public List<ServerMissionData> missionList { get; set; }

    public int GetStartDistance()
    {
        return (0);
    }

    public int GetGoalDistance()
    {
        // The goal is the last mission's index: with 5 missions it is 4, and with an empty list it
        // is -1.
        return (missionList.Count - 1);
    }
}
