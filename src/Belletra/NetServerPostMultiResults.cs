/*
 * Sends the score, enemy, time, distance, rings, orb, closed flag and room id to Multi/postResult
 * and to the dispatched ServerPostMultiResults event, each in the constructor's order. The reply
 * fills the player state, the room and the reward through the NetBase readers shared with the
 * other run requests.
 */
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Posts a room run. The reply holds the player state, the room and the join reward when this
	/// post earned it (else null).
	/// </summary>
	public class NetServerPostMultiResults : NetBase
	{
		private long m_score;
		private long m_enemy;
		private long m_time;
		private long m_distance;
		private long m_numRings;
		private long m_orb;
		private bool m_closed;
		private int m_hirobaId;

		/// <summary>
		/// This order differs from the event result post, where distance and time come before
		/// enemy, so callers must follow this signature.
		/// </summary>
		public NetServerPostMultiResults(long score, long enemy, long time, long distance, long numRings, long orb, bool closed, int hirobaId)
		{
			m_score = score;
			m_enemy = enemy;
			m_time = time;
			m_distance = distance;
			m_numRings = numRings;
			m_orb = orb;
			m_closed = closed;
			m_hirobaId = hirobaId;
		}

		public ServerPlayerState resultPlayerState { get; private set; }
		public ServerHirobaData resultHirobaData { get; private set; }
		public ServerItemState resultIncentiveData { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerPostMultiResults", m_score, m_enemy, m_time, m_distance, m_numRings, m_orb, m_closed, m_hirobaId);
		}

		protected override void DoRequest()
		{
			SetAction("Multi/postResult");
			WriteActionParamValue("score", m_score);
			WriteActionParamValue("enemy", m_enemy);
			WriteActionParamValue("time", m_time);
			WriteActionParamValue("distance", m_distance);
			WriteActionParamValue("numRings", m_numRings);
			WriteActionParamValue("orb", m_orb);
			WriteActionParamValue("closed", m_closed);
			WriteActionParamValue("hirobaId", m_hirobaId);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			resultPlayerState = ReadPlayerState(jdata["playerState"]);
			resultHirobaData = ReadHirobaData(jdata["hirobaData"]);
			// Whatever ReadItemState returns for the incentive key is stored as is.
			resultIncentiveData = ReadItemState(jdata["incentive"]);
		}
	}
}
