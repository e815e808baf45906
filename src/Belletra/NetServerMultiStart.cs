namespace Belletra
{
	/// <summary>
	/// Starts a run in a room the player has joined.
	/// </summary>
	public class NetServerMultiStart : NetBase
	{
		private int m_characterId;
		private int m_hirobaId;

		public NetServerMultiStart(int characterId, int hirobaId)
		{
			m_characterId = characterId;
			m_hirobaId = hirobaId;
		}

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerMultiStart", m_characterId, m_hirobaId);
		}

		protected override void DoRequest()
		{
			SetAction("Multi/start");
			WriteActionParamValue("characterId", m_characterId);
			WriteActionParamValue("hirobaId", m_hirobaId);
		}
	}
}
