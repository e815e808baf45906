namespace Belletra
{
	/// <summary>
	/// Tells the server the player has agreed to the terms.
	/// </summary>
	public class NetServerChkAgreementNotice : NetBase
	{
		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerChkAgreementNotice");
		}

		protected override void DoRequest()
		{
			SetAction("Login/chkAgreementNotice");
		}
	}
}
