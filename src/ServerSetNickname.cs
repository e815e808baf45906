/// <summary>
/// Sends a new nickname and, once the request succeeds, stores it in the shared login state before
/// raising the success event. On failure it sends the status code and leaves the stored nickname
/// unchanged.
/// </summary>
public class ServerSetNickname
{
	private const string SuccessEvent = "ServerSetNickname_Succeeded";
	private const string FailEvent = "ServerSetNickname_Failed";
	public ServerSetNickname()
	{
	}
	public static System.Collections.IEnumerator Process(string nickname)
	{
		Belletra.NetServerSetNickname net = new Belletra.NetServerSetNickname(nickname);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerLoginState loginState = ServerInterface.LoginState;
			// Stores the request's own parameter, not a value read from the reply.
			loginState.m_nickName = net.paramNickname;
			EventDispatch.GenerateEvent(ServerSetNickname.SuccessEvent);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerSetNickname.FailEvent, net.resultStCd);
		}
	}
}
