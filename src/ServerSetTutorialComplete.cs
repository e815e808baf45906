/// <summary>
/// Reports a tutorial as complete and, only after the request succeeds, marks the id taken from the
/// request complete in the shared tutorial state. The failure event carries the status code and
/// leaves the tutorial state as it was.
/// </summary>
public class ServerSetTutorialComplete
{
	private const string SuccessEvent = "ServerSetTutorialComplete_Succeeded";
	private const string FailEvent = "ServerSetTutorialComplete_Failed";
	public ServerSetTutorialComplete()
	{
	}
	public static System.Collections.IEnumerator Process(int tutorialId)
	{
		Belletra.NetServerSetTutorialComplete net = new Belletra.NetServerSetTutorialComplete(tutorialId);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerTutorialState tutorialState = ServerInterface.TutorialState;
			tutorialState.Complete(net.paramTutorialId);
			EventDispatch.GenerateEvent(ServerSetTutorialComplete.SuccessEvent);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerSetTutorialComplete.FailEvent, net.resultStCd);
		}
	}
}
