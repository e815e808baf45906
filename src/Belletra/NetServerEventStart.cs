/*
 * Sends the character id to the dispatched ServerEventStart event and as the characterId parameter
 * of Event/start, then keeps the player state and event data read from the reply.
 */
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Starts a run of the running event with a character.
	/// </summary>
	public class NetServerEventStart : NetBase
	{
		private int m_characterId;

		public NetServerEventStart(int characterId)
		{
			m_characterId = characterId;
		}

		public ServerPlayerState resultPlayerState { get; private set; }
		public ServerEventData resultEventData { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerEventStart", m_characterId);
		}

		protected override void DoRequest()
		{
			SetAction("Event/start");
			WriteActionParamValue("characterId", m_characterId);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			// These are the same NetBase readers the event result post uses for its reply.
			resultPlayerState = ReadPlayerState(jdata["playerState"]);
			resultEventData = ReadEventData(jdata["eventData"]);
		}
	}
}
