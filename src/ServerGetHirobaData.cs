/// <summary>
/// Fetches data for the given Hiroba id and party id. On success it copies the reply into the
/// shared ServerInterface.HirobaData and raises the success event with that shared object; on
/// failure it sends the status code.
/// </summary>
public class ServerGetHirobaData
{
	private const string SuccessEvent = "ServerGetHirobaData_Succeeded";
	private const string FailEvent = "ServerGetHirobaData_Failed";
	public ServerGetHirobaData()
	{
	}
	public static System.Collections.IEnumerator Process(int hirobaId, int noahPartyId)
	{
		Belletra.NetServerGetHirobaData net = new Belletra.NetServerGetHirobaData(hirobaId, noahPartyId);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerHirobaData hirobaData = ServerInterface.HirobaData;
			ServerHirobaData resultHirobaData = net.resultHirobaData;
			// The reply is written into the shared instance, and that instance, not the reply
			// object, is what the event carries.
			resultHirobaData.CopyTo(hirobaData);
			EventDispatch.GenerateEvent(ServerGetHirobaData.SuccessEvent, hirobaData);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerGetHirobaData.FailEvent, net.resultStCd);
		}
	}
}
