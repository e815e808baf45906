using LitJson;

namespace Belletra
{
	/// <summary>
	/// Logs in again with a known login id and gets a new session.
	/// </summary>
	public class NetServerReLogin : NetBase
	{
		private string m_loginId;
		private string m_noahId;

		public NetServerReLogin(string loginId, string noahId)
		{
			m_loginId = loginId;
			m_noahId = noahId;
		}

		public string resultSessionId { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerReLogin", m_loginId, m_noahId);
		}

		protected override void DoRequest()
		{
			SetAction("Login/reLogin");
			WriteActionParamValue("loginId", m_loginId);
			WriteActionParamValue("noahId", m_noahId);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			resultSessionId = (string)jdata["sessionId"];
		}
	}
}
