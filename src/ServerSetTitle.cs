/// <summary>
/// Sets the player's title id. On success it writes the requested id into the shared player state
/// before raising the argument-free success event; on failure it sends the status code.
/// </summary>
public class ServerSetTitle
{
	private const string SuccessEvent = "ServerSetTitle_Succeeded";
	private const string FailEvent = "ServerSetTitle_Failed";
	public ServerSetTitle()
	{
	}
	public static System.Collections.IEnumerator Process(int titleId)
	{
		Belletra.NetServerSetTitle net = new Belletra.NetServerSetTitle(titleId);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerPlayerState playerState = ServerInterface.PlayerState;
			playerState.m_titleId = net.paramTitleId;
			EventDispatch.GenerateEvent(ServerSetTitle.SuccessEvent);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerSetTitle.FailEvent, net.resultStCd);
		}
	}
}
