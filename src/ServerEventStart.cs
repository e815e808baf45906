/// <summary>
/// Starts an event run: the player state and the player's event points are copied into the shared
/// states before the shared player state is passed on.
/// </summary>
public class ServerEventStart
{
	private const string SuccessEvent = "ServerEventStart_Succeeded";
	private const string FailEvent = "ServerEventStart_Failed";
	public ServerEventStart()
	{
	}
	public static System.Collections.IEnumerator Process(int characterId)
	{
		Belletra.NetServerEventStart net = new Belletra.NetServerEventStart(characterId);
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
			EventDispatch.GenerateEvent(ServerEventStart.SuccessEvent, playerState);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerEventStart.FailEvent, net.resultStCd);
		}
	}
}
