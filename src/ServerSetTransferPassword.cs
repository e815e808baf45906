/// <summary>
/// Sends a transfer password as a coroutine, yielding each frame while the request runs. Success
/// raises an event with no arguments; failure raises one with the request's status code.
/// </summary>
public class ServerSetTransferPassword
{
	private const string SuccessEvent = "ServerSetTransferPassword_Succeeded";
	private const string FailEvent = "ServerSetTransferPassword_Failed";
	public ServerSetTransferPassword()
	{
	}
	public static System.Collections.IEnumerator Process(string password)
	{
		Belletra.NetServerSetTransferPassword net = new Belletra.NetServerSetTransferPassword(password);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			EventDispatch.GenerateEvent(ServerSetTransferPassword.SuccessEvent);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerSetTransferPassword.FailEvent, net.resultStCd);
		}
	}
}
