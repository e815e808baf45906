// Purchase SDK stand-in (XeLib): a product's store listing.
namespace XeLib
{
	/// <summary>
	/// The title and display price of one store product.
	/// </summary>
	public class PurchaseProductInfo
	{
		private string m_productId;
		private string m_title;
		private string m_price;

		internal PurchaseProductInfo(string productId, string title, string price)
		{
			m_productId = productId;
			m_title = title;
			m_price = price;
		}

		/// <summary>
		/// The product's title.
		/// </summary>
		public string title { get { return m_title; } }

		/// <summary>
		/// The price as shown to the player.
		/// </summary>
		public string price { get { return m_price; } }

		/// <summary>
		/// One line with the id, title and price.
		/// </summary>
		public override string ToString()
		{
			return "productId:" + m_productId + " title:" + m_title + " price:" + m_price;
		}
	}
}
