/// <summary>
/// Fetches a page of the event ranking: the all-players board from the top, the friends' board
/// around the player, or the page above or below a listed user. The player's user id goes with
/// the entries.
/// </summary>
public class ServerGetLeaderboardEntries
{
	private const string SuccessEvent = "ServerGetLeaderboardEntries_Succeeded";
	private const string FailEvent = "ServerGetLeaderboardEntries_Failed";
	public ServerGetLeaderboardEntries()
	{
	}
	public static System.Collections.IEnumerator Process(bool isAllBoard, bool isUpper, string listUserId)
	{
		Belletra.NetServerGetLeaderboardEntries net = new Belletra.NetServerGetLeaderboardEntries(isAllBoard, isUpper, listUserId);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			EventDispatch.GenerateEvent(ServerGetLeaderboardEntries.SuccessEvent, ServerInterface.LoginState.m_userId, net.resultEntryList);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerGetLeaderboardEntries.FailEvent, net.resultStCd);
		}
	}
}
