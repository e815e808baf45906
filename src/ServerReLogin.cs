/// <summary>
/// Logs in again with a known id and keeps the new session; the rest of the state stays.
/// </summary>
public class ServerReLogin
{
	private const string SuccessEvent = "ServerReLogin_Succeeded";
	private const string FailEvent = "ServerReLogin_Failed";
	public ServerReLogin()
	{
	}
	public static System.Collections.IEnumerator Process(string loginId, string noahId)
	{
		Belletra.NetServerReLogin net = new Belletra.NetServerReLogin(loginId, noahId);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerInterface.LoginState.sessionId = net.resultSessionId;
			EventDispatch.GenerateEvent(ServerReLogin.SuccessEvent);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerReLogin.FailEvent, net.resultStCd);
		}
	}
}
