/// <summary>
/// Fetches the player state into ServerInterface.PlayerState and passes that shared state on.
/// </summary>
public class ServerRetrievePlayerState
{
	private const string SuccessEvent = "ServerRetrievePlayerState_Succeeded";
	private const string FailEvent = "ServerRetrievePlayerState_Failed";
	public ServerRetrievePlayerState()
	{
	}
	/// <summary>
	/// Polls once a frame until the request ends. On success, it updates the shared
	/// ServerInterface.PlayerState in place, so earlier references see the new values, and sends
	/// that shared object.
	/// </summary>
	public static System.Collections.IEnumerator Process()
	{
		Belletra.NetServerRetrievePlayerState net = new Belletra.NetServerRetrievePlayerState();
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerPlayerState playerState = ServerInterface.PlayerState;
			// CopyTo gives the shared state a new list, but that list holds the reply's own
			// character state objects.
			net.resultPlayerState.CopyTo(playerState);
			EventDispatch.GenerateEvent(ServerRetrievePlayerState.SuccessEvent, playerState);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerRetrievePlayerState.FailEvent, net.resultStCd);
		}
	}
}
