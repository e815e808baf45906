/// <summary>
/// Sends a birth year and month as a coroutine. Success raises an argument-free event and changes
/// no local state; failure sends the status code.
/// </summary>
public class ServerSetBirth
{
	private const string SuccessEvent = "ServerSetBirth_Succeeded";
	private const string FailEvent = "ServerSetBirth_Failed";
	public ServerSetBirth()
	{
	}
	public static System.Collections.IEnumerator Process(int year, int month)
	{
		Belletra.NetServerSetBirth net = new Belletra.NetServerSetBirth(year, month);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			EventDispatch.GenerateEvent(ServerSetBirth.SuccessEvent);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerSetBirth.FailEvent, net.resultStCd);
		}
	}
}
