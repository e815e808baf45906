/// <summary>
/// A store product sold for red star rings, with the store's title and display price.
/// </summary>
public class ServerRedStarItemState
{
	public string m_productId;
	public string m_title;
	public string m_priceDisp;
}
