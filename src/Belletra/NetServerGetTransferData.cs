/*
 * Calls Transfer/getData with no parameters and keeps the reply's transferCode string, which stays
 * null until a reply has been read.
 */
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Fetches the account's transfer code.
	/// </summary>
	public class NetServerGetTransferData : NetBase
	{
		public string transferCode { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerGetTransferData");
		}

		protected override void DoRequest()
		{
			SetAction("Transfer/getData");
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			transferCode = (string)jdata["transferCode"];
		}
	}
}
