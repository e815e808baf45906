/// <summary>
/// Fetches the player's rank and points in the last ended event into ServerInterface.SettingState,
/// where the map shows them once.
/// </summary>
public class ServerGetLastWeekRanking
{
	private const string SuccessEvent = "ServerGetLastWeekRanking_Succeeded";
	private const string FailEvent = "ServerGetLastWeekRanking_Failed";
	public ServerGetLastWeekRanking()
	{
	}
	public static System.Collections.IEnumerator Process()
	{
		Belletra.NetServerGetLastWeekRanking net = new Belletra.NetServerGetLastWeekRanking();
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerSettingState settingState = ServerInterface.SettingState;
			settingState.m_beforeRank = net.resultOrder;
			settingState.m_beforeScore = net.resultPoint;
			EventDispatch.GenerateEvent(ServerGetLastWeekRanking.SuccessEvent, net.resultOrder, net.resultPoint);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerGetLastWeekRanking.FailEvent, net.resultStCd);
		}
	}
}
