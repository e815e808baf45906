/// <summary>
/// Sends an account transfer request with the given code and password, waiting frame by frame until
/// it ends. It then raises a success event carrying the reply's login id, or a failure event
/// carrying the status code.
/// </summary>
public class ServerAccountTransfer
{
	private const string SuccessEvent = "ServerAccountTransfer_Succeeded";
	private const string FailEvent = "ServerAccountTransfer_Failed";
	public ServerAccountTransfer()
	{
	}
	public static System.Collections.IEnumerator Process(string transferCode, string password)
	{
		Belletra.NetServerAccountTransfer net = new Belletra.NetServerAccountTransfer(transferCode, password);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			EventDispatch.GenerateEvent(ServerAccountTransfer.SuccessEvent, net.loginId);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerAccountTransfer.FailEvent, net.resultStCd);
		}
	}
}
