public class ServerGetTransferData
{
	private const string SuccessEvent = "ServerGetTransferData_Succeeded";
	private const string FailEvent = "ServerGetTransferData_Failed";
	public ServerGetTransferData()
	{
	}
	public static System.Collections.IEnumerator Process()
	{
		Belletra.NetServerGetTransferData net = new Belletra.NetServerGetTransferData();
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			object[] parameters = new object[1];
			// The code is forwarded in the event only. LoginState.transferCode is set at login and
			// is not updated here.
			parameters[0] = net.transferCode;
			EventDispatch.GenerateEvent(ServerGetTransferData.SuccessEvent, parameters);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerGetTransferData.FailEvent, net.resultStCd);
		}
	}
}
