/*
 * Sends the room id and party id as the hirobaId and noahPartyId parameters of
 * Multi/getHirobaData, passes the same pair to the dispatched event, and parses the reply's
 * hirobaData object.
 */
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Joins the room of a Noah party and fetches it.
	/// </summary>
	public class NetServerGetHirobaData : NetBase
	{
		private int m_hirobaId;
		private int m_noahPartyId;

		public NetServerGetHirobaData(int hirobaId, int noahPartyId)
		{
			m_hirobaId = hirobaId;
			m_noahPartyId = noahPartyId;
		}

		public ServerHirobaData resultHirobaData { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerGetHirobaData", m_hirobaId, m_noahPartyId);
		}

		protected override void DoRequest()
		{
			SetAction("Multi/getHirobaData");
			WriteActionParamValue("hirobaId", m_hirobaId);
			WriteActionParamValue("noahPartyId", m_noahPartyId);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			// ReadHirobaData is the same reader the room result post uses for its room.
			resultHirobaData = ReadHirobaData(jdata["hirobaData"]);
		}
	}
}
