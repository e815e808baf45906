/// <summary>
/// Posts a mission's results after a one-second wait, then copies the returned player state into
/// the shared ServerInterface.PlayerState. The success event carries the reply's player state,
/// released character id, best score, incentive list and next mission id. Failure sends the status
/// code instead.
/// </summary>
public class ServerMissionPostResult
{
	private const string SuccessEvent = "ServerMissionPostResult_Succeeded";
	private const string FailEvent = "ServerMissionPostResult_Failed";
	public ServerMissionPostResult()
	{
	}
	public static System.Collections.IEnumerator Process(long score, long distance, long numRings, long numRedStarRings, bool closed, int grade)
	{
		// Waits at least one second of real time before sending the request. realtimeSinceStartup
		// ignores the time scale, so the wait still ends while the scale is zero.
		float dummyTime = UnityEngine.Time.realtimeSinceStartup;
		while ((UnityEngine.Time.realtimeSinceStartup - dummyTime) < 1f)
		{
			yield return null;
		}
		Belletra.NetServerMissionPostResult net = new Belletra.NetServerMissionPostResult(score, distance, numRings, numRedStarRings, closed, grade);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerPlayerState playerState = ServerInterface.PlayerState;
			net.resultPlayerState.CopyTo(playerState);
			// The first argument is the reply's own player state object, not the shared one it was
			// just copied into.
			EventDispatch.GenerateEvent(ServerMissionPostResult.SuccessEvent, net.resultPlayerState, net.resultReleaseCharacterId, net.resultBestScore, net.resultMissionIncentiveList, net.resultNextMissionId);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerMissionPostResult.FailEvent, net.resultStCd);
		}
	}
}
