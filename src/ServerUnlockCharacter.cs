/// <summary>
/// Unlocks a character, paid with rings (item type 0) or red star rings (1), and passes the
/// shared player state on after the reply is copied into it.
/// </summary>
public class ServerUnlockCharacter
{
	private const string SuccessEvent = "ServerUnlockCharacter_Succeeded";
	private const string FailEvent = "ServerUnlockCharacter_Failed";
	public ServerUnlockCharacter()
	{
	}
	public static System.Collections.IEnumerator Process(int characterId, int itemType)
	{
		Belletra.NetServerUnlockCharacter net = new Belletra.NetServerUnlockCharacter(characterId, itemType);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerPlayerState playerState = ServerInterface.PlayerState;
			net.resultPlayerState.CopyTo(playerState);
			EventDispatch.GenerateEvent(ServerUnlockCharacter.SuccessEvent, playerState);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerUnlockCharacter.FailEvent, net.resultStCd);
		}
	}
}
