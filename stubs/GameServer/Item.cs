// Game-server stand-in: an item and a count, as rewards and prices are given.
namespace GameServer
{
	/// <summary>
	/// An item id (the game's id form, e.g. 910000 for rings) and how many.
	/// </summary>
	public class Item
	{
		public int ItemId;
		public int Num;

		public Item(int itemId, int num)
		{
			ItemId = itemId;
			Num = num;
		}
	}
}
