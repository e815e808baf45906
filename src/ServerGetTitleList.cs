/// <summary>
/// Requests the title list. Once the request stops executing, each result is gathered by index into
/// a new list that is sent with the success event; on failure the status code is sent instead.
/// </summary>
public class ServerGetTitleList
{
	private const string SuccessEvent = "ServerGetTitleList_Succeeded";
	private const string FailEvent = "ServerGetTitleList_Failed";
	public ServerGetTitleList()
	{
	}
	public static System.Collections.IEnumerator Process()
	{
		Belletra.NetServerGetTitleList net = new Belletra.NetServerGetTitleList();
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			System.Collections.Generic.List<ServerTitleData> titleList = new System.Collections.Generic.List<ServerTitleData>();
			int i = 0;
			// The count is read on each pass. With a count of 3 the loop reads indices 0, 1 and 2.
			while (i < net.resultTitleCount)
			{
				titleList.Add(net.GetResultTitle(i));
				i++;
			}
			EventDispatch.GenerateEvent(ServerGetTitleList.SuccessEvent, titleList);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerGetTitleList.FailEvent, net.resultStCd);
		}
	}
}
