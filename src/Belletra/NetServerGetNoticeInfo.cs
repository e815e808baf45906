/*
 * Fetches notices through the Notice/getInfo action, turning each element of the reply's notices
 * array into a NetNoticeItem kept in reply order, which GetInfoCount and GetInfo then expose by
 * index.
 */
using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Fetches every notice the server holds; the caller keeps those inside their period.
	/// </summary>
	public class NetServerGetNoticeInfo : NetBase
	{
		private List<NetNoticeItem> m_notices = new List<NetNoticeItem>();

		public int GetInfoCount()
		{
			return m_notices.Count;
		}

		public NetNoticeItem GetInfo(int index)
		{
			// An index outside 0 to GetInfoCount() - 1 throws, as List indexing does.
			return m_notices[index];
		}

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerGetNoticeInfo");
		}

		protected override void DoRequest()
		{
			SetAction("Notice/getInfo");
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			JsonData notices = jdata["notices"];
			for (int i = 0; i < notices.Count; i++)
			{
				m_notices.Add(new NetNoticeItem(notices[i]));
			}
		}
	}
}
