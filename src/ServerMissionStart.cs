/// <summary>
/// Starts a mission with the given modifiers, mission id and character id after a one-second
/// real-time wait. It then copies the reply's player state into ServerInterface.PlayerState and
/// sends that shared object with the success event, or the status code on failure.
/// </summary>
public class ServerMissionStart
{
	private const string SuccessEvent = "ServerMissionStart_Succeeded";
	private const string FailEvent = "ServerMissionStart_Failed";
	public ServerMissionStart()
	{
	}
	public static System.Collections.IEnumerator Process(System.Collections.Generic.List<int> modifiers, int missionId, int characterId)
	{
		// Yields each frame until one second of unscaled time has passed.
		float dummyTime = UnityEngine.Time.realtimeSinceStartup;
		while ((UnityEngine.Time.realtimeSinceStartup - dummyTime) < 1f)
		{
			yield return null;
		}
		Belletra.NetServerMissionStart net = new Belletra.NetServerMissionStart(modifiers, missionId, characterId);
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
			// Unlike mission result posting, this event carries the shared player state rather
			// than the reply's own object.
			EventDispatch.GenerateEvent(ServerMissionStart.SuccessEvent, playerState);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerMissionStart.FailEvent, net.resultStCd);
		}
	}
}
