using LitJson;

namespace Belletra
{
	/// <summary>
	/// A notice as the server sends it: id, priority, text, period (Unix time) and how often it is
	/// shown (every time, once a day or once).
	/// </summary>
	public class NetNoticeItem
	{
		private const int DispEveryDay = 1;
		private const int DispOnce = 2;

		private int m_dispType;

		public NetNoticeItem(JsonData jdata)
		{
			Id = (int)jdata["id"];
			Priority = (int)jdata["priority"];
			Message = (string)jdata["message"];
			Start = (long)jdata["start"];
			End = (long)jdata["end"];
			m_dispType = (int)jdata["dispType"];
		}

		public int Id { get; private set; }

		public int Priority { get; private set; }

		public string Message { get; private set; }

		public long Start { get; private set; }

		public long End { get; private set; }

		public bool IsEveryDay()
		{
			return m_dispType == DispEveryDay;
		}

		public bool IsOnce()
		{
			return m_dispType == DispOnce;
		}
	}
}
