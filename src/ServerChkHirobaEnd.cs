/// <summary>
/// Requests the Hiroba end check as a coroutine. Once the request stops executing, it raises a
/// success event with the reply's incentive list or a failure event with the status code.
/// </summary>
public class ServerChkHirobaEnd
{
	private const string SuccessEvent = "ServerChkHirobaEnd_Succeeded";
	private const string FailEvent = "ServerChkHirobaEnd_Failed";
	public ServerChkHirobaEnd()
	{
	}
	public static System.Collections.IEnumerator Process()
	{
		Belletra.NetServerChkHirobaEnd net = new Belletra.NetServerChkHirobaEnd();
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			EventDispatch.GenerateEvent(ServerChkHirobaEnd.SuccessEvent, net.resultIncentiveList);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerChkHirobaEnd.FailEvent, net.resultStCd);
		}
	}
}
