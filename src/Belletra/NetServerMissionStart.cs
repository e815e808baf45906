/*
 * Sends the modifier list, mission id and character id to Mission/start and to the dispatched
 * ServerMissionStart event, then keeps the player state read from the reply.
 */
using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Starts a mission run with a character and the chosen modifiers.
	/// </summary>
	public class NetServerMissionStart : NetBase
	{
		/// <summary>
		/// This field holds the caller's list itself, not a copy, so changes made to it before
		/// DoRequest runs reach the request.
		/// </summary>
		private List<int> m_modifiers;
		private int m_missionId;
		private int m_characterId;

		public NetServerMissionStart(List<int> modifiers, int missionId, int characterId)
		{
			m_modifiers = modifiers;
			m_missionId = missionId;
			m_characterId = characterId;
		}

		public ServerPlayerState resultPlayerState { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerMissionStart", m_modifiers, m_missionId, m_characterId);
		}

		protected override void DoRequest()
		{
			SetAction("Mission/start");
			// Each int is boxed into a List<object> for WriteActionParamArray. A null modifier
			// list is sent as an empty array, while GenerateEvent still receives the null.
			List<object> modifiers = new List<object>();
			if (m_modifiers != null)
			{
				foreach (int modifier in m_modifiers)
				{
					modifiers.Add(modifier);
				}
			}
			WriteActionParamArray("modifiers", modifiers);
			WriteActionParamValue("missionId", m_missionId);
			WriteActionParamValue("characterId", m_characterId);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			resultPlayerState = ReadPlayerState(jdata["playerState"]);
		}
	}
}
