/// <summary>
/// Fetches the message box: the players' messages and the operator's. The lists are only passed
/// on; the unread count comes with the player state.
/// </summary>
public class ServerGetMessageList
{
	private const string SuccessEvent = "ServerGetMessageList_Succeeded";
	private const string FailEvent = "ServerGetMessageList_Failed";
	public ServerGetMessageList()
	{
	}
	public static System.Collections.IEnumerator Process()
	{
		Belletra.NetServerGetMessageList net = new Belletra.NetServerGetMessageList();
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			EventDispatch.GenerateEvent(ServerGetMessageList.SuccessEvent, net.resultMessageList, net.resultOperatorMessageList);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerGetMessageList.FailEvent, net.resultStCd);
		}
	}
}
