/// <summary>
/// Posts multi results: score, enemy, time, distance, rings, orb, the closed flag and the Hiroba
/// id. On success it copies the reply's player state and Hiroba data into the shared
/// ServerInterface objects. The success event carries those shared objects plus the reply's
/// incentive data; failure carries the status code.
/// </summary>
public class ServerPostMultiResults
{
	private const string SuccessEvent = "ServerPostMultiResults_Succeeded";
	private const string FailEvent = "ServerPostMultiResults_Failed";
	public ServerPostMultiResults()
	{
	}
	public static System.Collections.IEnumerator Process(long score, long enemy, long time, long distance, long numRings, long orb, bool closed, int hirobaId)
	{
		Belletra.NetServerPostMultiResults net = new Belletra.NetServerPostMultiResults(score, enemy, time, distance, numRings, orb, closed, hirobaId);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerPlayerState playerState = ServerInterface.PlayerState;
			ServerPlayerState resultPlayerState = net.resultPlayerState;
			resultPlayerState.CopyTo(playerState);
			ServerHirobaData hirobaData = ServerInterface.HirobaData;
			ServerHirobaData resultHirobaData = net.resultHirobaData;
			resultHirobaData.CopyTo(hirobaData);
			// Both copies finish before the event is raised, so listeners receive shared player
			// and Hiroba state that has already been updated.
			EventDispatch.GenerateEvent(ServerPostMultiResults.SuccessEvent, playerState, hirobaData, net.resultIncentiveData);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerPostMultiResults.FailEvent, net.resultStCd);
		}
	}
}
