/*
 * Keeps the list of mission maps and looks up maps and missions in it, either by map id and
 * mission id or by mission id alone across every map. Each lookup returns the first match, or null
 * when nothing matches. CopyTo fills another state's list with the same map objects, so both
 * states then share them.
 */
using System.Collections.Generic;


/// <summary>
/// ミッションデータ
/// </summary>
public class ServerMissionState
{
    public ServerMissionState()
    {
        mapList = new List<ServerMissionMapData>();
    }

    /// <summary>
    /// ミッション状態リスト
    /// </summary>
    public List<ServerMissionMapData> mapList { get; set; }

    /// <summary>
    /// ミッションマップの取得
    /// </summary>
	/// <param name="mapId">ミッションマップID</param>
    /// <returns></returns>
    public ServerMissionMapData GetMapData(int mapId)
    {
        // Find yields null when no map has this id.
        return (mapList.Find((ServerMissionMapData obj) => { return (obj.mapId == mapId); }));
    }

    /// <summary>
    /// ミッションデータの取得（検索）
    /// </summary>
    /// <param name="mapId"></param>
    /// <param name="missionId"></param>
    /// <returns></returns>
    public ServerMissionData GetMissionData(int mapId, int missionId)
    {
		ServerMissionMapData mapData = mapList.Find((ServerMissionMapData obj) => { return (obj.mapId == mapId); });
        
		// A missing map and a missing mission both end in null, so callers cannot tell the two
		// cases apart.
		if (mapData != null) {
			ServerMissionData missionData = mapData.missionList.Find((ServerMissionData obj) => { return (obj.missionId == missionId); });
            if (missionData != null) {
                return missionData;
            }
		}
        return null;
    }

    /// <summary>
    /// ミッションデータの取得（検索）
    /// </summary>
    /// <param name="missionId">ミッションID</param>
    /// <returns></returns>
    public ServerMissionData GetMissionData(int missionId)
    {
		// The map id found by the search is discarded.
		int mapId;
		return GetMissionData(missionId, out mapId);
	}

    /// <summary>
    /// ミッションデータの取得（検索）
    /// </summary>
    /// <param name="missionId">ミッションID</param>
	/// <param name="mapId">ミッションマップID</param>
    /// <returns></returns>
    public ServerMissionData GetMissionData(int missionId, out int mapId)
    {
        // mapId stays -1 unless a mission is found. Maps are searched in list order, so a mission
        // id present in two maps resolves to the earlier map.
        mapId = -1;
		for (int i=0; i<mapList.Count; i++) {
			ServerMissionMapData mapData = mapList[i];

			ServerMissionData missionData = mapData.missionList.Find((ServerMissionData obj) => { return (obj.missionId == missionId); });
            if (missionData != null) {
				mapId = mapData.mapId;
                return missionData;
            }
		}
        return null;
    }

	/// <summary>
	/// コピー
	/// </summary>
	/// <param name="to"></param>
	public void CopyTo(ServerMissionState to)
	{
		// Clearing first stops the target from gaining duplicates when it is copied into twice.
		// Only references are added, so the map objects are shared, not duplicated.
		to.mapList.Clear ();
		for (int index=0; index<this.mapList.Count; ++index) {
			to.mapList.Add(this.mapList[index]);
		}
	}
}
