/*
 * Requests the player state from the Player/getPlayerState action, which sends no parameters, and
 * keeps the parsed playerState member of the reply in resultPlayerState.
 */
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Fetches the player state.
	/// </summary>
	public class NetServerRetrievePlayerState : NetBase
	{
		public ServerPlayerState resultPlayerState { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerRetrievePlayerState");
		}

		protected override void DoRequest()
		{
			SetAction("Player/getPlayerState");
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			resultPlayerState = ReadPlayerState(jdata["playerState"]);
		}
	}
}
