using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Fetches a page of the event ranking: from the top (all-players board), around the player
	/// (friends' board), or above or below a listed user.
	/// </summary>
	public class NetServerGetLeaderboardEntries : NetBase
	{
		private bool m_isAllBoard;
		private bool m_isUpper;
		private string m_listUserId;

		public NetServerGetLeaderboardEntries(bool isAllBoard, bool isUpper, string listUserId)
		{
			m_isAllBoard = isAllBoard;
			m_isUpper = isUpper;
			m_listUserId = listUserId;
			resultEntryList = new List<ServerEventEntry>();
		}

		public List<ServerEventEntry> resultEntryList { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerGetLeaderboardEntries", m_isAllBoard, m_isUpper, m_listUserId);
		}

		protected override void DoRequest()
		{
			SetAction("Event/getLeaderboardEntries");
			WriteActionParamValue("isAllBoard", m_isAllBoard);
			WriteActionParamValue("isUpper", m_isUpper);
			WriteActionParamValue("listUserId", m_listUserId);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			JsonData entries = jdata["entries"];
			for (int i = 0; i < entries.Count; i++)
			{
				ServerEventEntry entry = new ServerEventEntry();
				entry.userId = (string)entries[i]["userId"];
				entry.order = (int)entries[i]["order"];
				resultEntryList.Add(entry);
			}
		}
	}
}
