/*
 * Requests Player/getTitleList and stores one ServerTitleData, with its id and status, for each
 * element of the reply's titles array. Callers read them back through resultTitleCount and
 * GetResultTitle.
 */
using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Fetches every title with whether the player has it.
	/// </summary>
	public class NetServerGetTitleList : NetBase
	{
		private List<ServerTitleData> m_titles = new List<ServerTitleData>();

		public int resultTitleCount
		{
			get { return m_titles.Count; }
		}

		public ServerTitleData GetResultTitle(int index)
		{
			// Valid indexes run from 0 to resultTitleCount - 1; any other index makes List<T>
			// throw ArgumentOutOfRangeException.
			return m_titles[index];
		}

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerGetTitleList");
		}

		protected override void DoRequest()
		{
			SetAction("Player/getTitleList");
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			JsonData titles = jdata["titles"];
			for (int i = 0; i < titles.Count; i++)
			{
				ServerTitleData title = new ServerTitleData();
				title.titleId = (int)titles[i]["titleId"];
				title.status = (int)titles[i]["status"];
				m_titles.Add(title);
			}
		}
	}
}
