using LitJson;

namespace Belletra
{
	/// <summary>
	/// Takes over the account of a transfer code and password; the reply is its login id.
	/// </summary>
	public class NetServerAccountTransfer : NetBase
	{
		private string m_transferCode;
		private string m_password;

		public NetServerAccountTransfer(string transferCode, string password)
		{
			m_transferCode = transferCode;
			m_password = password;
		}

		public string loginId { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerAccountTransfer", m_transferCode, m_password);
		}

		protected override void DoRequest()
		{
			SetAction("Transfer/transfer");
			WriteActionParamValue("transferCode", m_transferCode);
			WriteActionParamValue("password", m_password);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			loginId = (string)jdata["loginId"];
		}
	}
}
