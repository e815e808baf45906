/// <summary>
/// An item and how many of it.
/// </summary>
public class ServerItemState
{
	public int m_itemId;
	public int m_num;

	public void CopyTo(ServerItemState to)
	{
		to.m_itemId = this.m_itemId;
		to.m_num = this.m_num;
	}
}
