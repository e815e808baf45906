using System.Collections.Generic;

namespace Belletra
{
	/// <summary>
	/// The items' abilities by item id; each row is the id, ability id, ability value (raw, as
	/// its ability type stores it), list priority and 4 reserved values, all 32-bit.
	/// </summary>
	public class DbCtrItem : DbCtrBase
	{
		private Dictionary<int, DbItem> m_dic = new Dictionary<int, DbItem>();

		public override void Clear()
		{
			m_dic.Clear();
		}

		public override void Make(byte[] bytes, DbPackFileInfo fileInfo)
		{
			int offset = fileInfo.offset;
			while (offset < fileInfo.end)
			{
				DbItem item = new DbItem();
				item.Id = Utility.GetValueInt32(bytes, ref offset);
				item.AbilityId = Utility.GetValueInt32(bytes, ref offset);
				item.AbilityValue = Utility.GetValueInt32(bytes, ref offset);
				item.ListPriority = Utility.GetValueInt32(bytes, ref offset);
				for (int i = 0; i < DbItem.ReserveCount; i++)
				{
					item.SetReserve(i, Utility.GetValueInt32(bytes, ref offset));
				}
				m_dic.Add(item.Id, item);
			}
		}

		/// <summary>
		/// The item of that id; null when there is none.
		/// </summary>
		public DbItem GetDbItem(int itemId)
		{
			DbItem item;
			m_dic.TryGetValue(itemId, out item);
			return item;
		}
	}
}
