/// <summary>
/// Requests transfer data as a coroutine. When the request ends it raises a success event with the
/// reply's transfer code, or a failure event with the status code.
/// </summary>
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
			EventDispatch.GenerateEvent(ServerGetTransferData.SuccessEvent, net.transferCode);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerGetTransferData.FailEvent, net.resultStCd);
		}
	}
}
