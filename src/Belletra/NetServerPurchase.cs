using XeLib;

namespace Belletra
{
	/// <summary>
	/// Sends the receipt of a store purchase.
	/// </summary>
	public class NetServerPurchase : NetBase
	{
		private PurchaseReceipt m_receipt;

		public NetServerPurchase(PurchaseReceipt receipt)
		{
			m_receipt = receipt;
		}

		protected override void DoRequest()
		{
			SetAction("Store/purchase");
			WriteActionParamValue("productId", m_receipt.productId);
		}
	}
}
