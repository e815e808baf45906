/*
 * Requests Mission/getMapData for one map id and builds a ServerMissionMapData from the reply. It
 * reads the id, the location, two parallel int arrays and a mission list whose rewards are parsed
 * with ReadItemState.
 */
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Fetches a mileage map the player has reached, with the player's missions on it.
	/// </summary>
	public class NetServerGetMapData : NetBase
	{
		private int m_mapId;

		public NetServerGetMapData(int mapId)
		{
			m_mapId = mapId;
		}

		public ServerMissionMapData resultMapData { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerGetMapData", m_mapId);
		}

		protected override void DoRequest()
		{
			SetAction("Mission/getMapData");
			WriteActionParamValue("mapId", m_mapId);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			JsonData map = jdata["mapData"];
			resultMapData = new ServerMissionMapData();
			resultMapData.mapId = (int)map["mapId"];
			resultMapData.location = (int)map["location"];
			// The loop length comes from the local mapData array, not from the reply. The reply's
			// mapData and landData arrays, and the local landData array, must each hold at least
			// that many elements.
			for (int i = 0; i < resultMapData.mapData.Length; i++)
			{
				resultMapData.mapData[i] = (int)map["mapData"][i];
				resultMapData.landData[i] = (int)map["landData"][i];
			}
			JsonData missions = map["missions"];
			for (int i = 0; i < missions.Count; i++)
			{
				ServerMissionData mission = new ServerMissionData();
				mission.missionId = (int)missions[i]["missionId"];
				mission.status = (int)missions[i]["status"];
				mission.clearGrade = (int)missions[i]["clearGrade"];
				mission.bestScore = (int)missions[i]["bestScore"];
				JsonData incentives = missions[i]["incentives"];
				// An empty incentives array for a mission leaves that mission's incentiveList
				// empty.
				for (int j = 0; j < incentives.Count; j++)
				{
					mission.incentiveList.Add(ReadItemState(incentives[j]));
				}
				resultMapData.missionList.Add(mission);
			}
		}
	}
}
