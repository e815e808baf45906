namespace Belletra
{
	/// <summary>
	/// Sets the password that, with the transfer code, moves the account to another device.
	/// </summary>
	public class NetServerSetTransferPassword : NetBase
	{
		private string m_password;

		public NetServerSetTransferPassword(string password)
		{
			m_password = password;
		}

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerSetTransferPassword", m_password);
		}

		protected override void DoRequest()
		{
			SetAction("Transfer/setPassword");
			WriteActionParamValue("password", m_password);
		}
	}
}
