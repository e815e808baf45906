/// <summary>
/// Runs the agreement notice check as a coroutine, yielding each frame until the request ends.
/// Success raises an event with no arguments; failure raises one with the request's status code.
/// </summary>
public class ServerChkAgreementNotice
{
	private const string SuccessEvent = "ServerChkAgreementNotice_Succeeded";
	private const string FailEvent = "ServerChkAgreementNotice_Failed";
	public ServerChkAgreementNotice()
	{
	}
	public static System.Collections.IEnumerator Process()
	{
		Belletra.NetServerChkAgreementNotice net = new Belletra.NetServerChkAgreementNotice();
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			EventDispatch.GenerateEvent(ServerChkAgreementNotice.SuccessEvent);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerChkAgreementNotice.FailEvent, net.resultStCd);
		}
	}
}
