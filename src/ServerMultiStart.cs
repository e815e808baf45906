/// <summary>
/// Sends the multi start request with a character id and a Hiroba id. When the request ends,
/// success raises an event with no arguments and failure raises one with the status code.
/// </summary>
public class ServerMultiStart
{
	private const string SuccessEvent = "ServerMultiStart_Succeeded";
	private const string FailEvent = "ServerMultiStart_Failed";
	public ServerMultiStart()
	{
	}
	public static System.Collections.IEnumerator Process(int characterId, int hirobaId)
	{
		Belletra.NetServerMultiStart net = new Belletra.NetServerMultiStart(characterId, hirobaId);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			EventDispatch.GenerateEvent(ServerMultiStart.SuccessEvent);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerMultiStart.FailEvent, net.resultStCd);
		}
	}
}
