// Purchase SDK stand-in (XeLib): the receipt of a completed purchase.
namespace XeLib
{
	/// <summary>
	/// A completed purchase, held until the game has sent it to its server.
	/// </summary>
	public class PurchaseReceipt
	{
		private string m_productId;
		private bool m_isSent;

		internal PurchaseReceipt(string productId)
		{
			m_productId = productId;
		}

		/// <summary>
		/// The store product that was bought.
		/// </summary>
		public string productId { get { return m_productId; } }

		/// <summary>
		/// True once the sender delegate has been handed this receipt.
		/// </summary>
		internal bool isSent { get { return m_isSent; } set { m_isSent = value; } }
	}
}
