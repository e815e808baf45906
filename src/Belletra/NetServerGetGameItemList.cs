/*
 * Requests Player/getGameItemList and copies every element of the reply's items array into its own
 * ServerGameItemData, which callers read by count and index.
 */
using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Fetches the items the player owns.
	/// </summary>
	public class NetServerGetGameItemList : NetBase
	{
		private List<ServerGameItemData> m_items = new List<ServerGameItemData>();

		public int resultGameItemDataCount
		{
			get { return m_items.Count; }
		}

		public ServerGameItemData GetResultGameItemData(int index)
		{
			// The index must run from 0 to resultGameItemDataCount - 1; outside that, List<T>
			// throws ArgumentOutOfRangeException.
			return m_items[index];
		}

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerGetGameItemList");
		}

		protected override void DoRequest()
		{
			SetAction("Player/getGameItemList");
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			JsonData items = jdata["items"];
			for (int i = 0; i < items.Count; i++)
			{
				ServerGameItemData item = new ServerGameItemData();
				// ReadItemState parses the element, and CopyTo fills the new ServerGameItemData
				// from the parsed state.
				ReadItemState(items[i]).CopyTo(item);
				m_items.Add(item);
			}
		}
	}
}
