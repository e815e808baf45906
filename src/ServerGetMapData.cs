/// <summary>
/// Fetches one map by id, merges it into the shared mission state's map list, and raises the
/// success event with the fetched map data. On failure it raises the failure event with the status
/// code.
/// </summary>
public class ServerGetMapData
{
	private const string SuccessEvent = "ServerGetMapData_Succeeded";
	private const string FailEvent = "ServerGetMapData_Failed";
	public ServerGetMapData()
	{
	}
	public static System.Collections.IEnumerator Process(int mapId)
	{
		Belletra.NetServerGetMapData net = new Belletra.NetServerGetMapData(mapId);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerMissionState missionState = ServerInterface.MissionState;
			// An entry with the same map id is replaced rather than duplicated. Find returns only
			// the first match, so if duplicates already exist only one of them is removed.
			ServerMissionMapData find = missionState.mapList.Find((ServerMissionMapData obj) => obj.mapId == net.resultMapData.mapId);
			if (find != null)
			{
				missionState.mapList.Remove(find);
			}
			missionState.mapList.Add(net.resultMapData);
			EventDispatch.GenerateEvent(ServerGetMapData.SuccessEvent, net.resultMapData);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerGetMapData.FailEvent, net.resultStCd);
		}
	}
}
