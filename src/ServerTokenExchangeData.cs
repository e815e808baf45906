/*
 * Describes one token exchange: the id and details of the item received, and the list of items
 * spent for it.
 */
using System.Collections.Generic;

public class ServerTokenExchangeData
{
	public ServerTokenExchangeData()
	{
		m_exchangeItemId = 0;
		// Item details start null, while the cost list starts empty.
		m_exchangeItemData = null;
		m_costItemList = new List<ServerItemState>();
	}

	public int m_exchangeItemId;		//!< 交換先アイテムID
	public ServerItemState m_exchangeItemData;	//!< 交換先アイテム情報
	public List<ServerItemState> m_costItemList;	//!< 交換元アイテム情報
}
