/// <summary>
/// Posts an event run: the player state and the new event points are copied into the shared
/// states, and the titles the run earned are passed on.
/// </summary>
public class ServerEventPostResult
{
	private const string SuccessEvent = "ServerEventPostResult_Succeeded";
	private const string FailEvent = "ServerEventPostResult_Failed";
	public ServerEventPostResult()
	{
	}
	public static System.Collections.IEnumerator Process(long score, long distance, long time, long numRings, long enemy, long pearl, bool closed)
	{
		Belletra.NetServerEventPostResult net = new Belletra.NetServerEventPostResult(score, distance, time, numRings, enemy, pearl, closed);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerPlayerState playerState = ServerInterface.PlayerState;
			net.resultPlayerState.CopyTo(playerState);
			ServerInterface.EventState.eventData = net.resultEventData;
			EventDispatch.GenerateEvent(ServerEventPostResult.SuccessEvent, playerState, net.resultTitleIdList);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerEventPostResult.FailEvent, net.resultStCd);
		}
	}
}
