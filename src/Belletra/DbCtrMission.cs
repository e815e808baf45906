using System.Collections.Generic;

namespace Belletra
{
	/// <summary>
	/// The missions by number; each row is the id, difficulty, spring table, the character of
	/// star 2, the speed level of star 3 and four terms of (type, target, limit), all 32-bit.
	/// </summary>
	public class DbCtrMission : DbCtrBase
	{
		private Dictionary<int, DbMission> m_dic = new Dictionary<int, DbMission>();

		public override void Clear()
		{
			m_dic.Clear();
		}

		public override void Make(byte[] bytes, DbPackFileInfo fileInfo)
		{
			int offset = fileInfo.offset;
			while (offset < fileInfo.end)
			{
				DbMission mission = new DbMission();
				mission.Id = Utility.GetValueInt32(bytes, ref offset);
				mission.Difficulty = Utility.GetValueInt32(bytes, ref offset);
				mission.Spring = Utility.GetValueInt32(bytes, ref offset);
				mission.Star2 = Utility.GetValueInt32(bytes, ref offset);
				mission.Star3 = Utility.GetValueInt32(bytes, ref offset);
				for (int i = 0; i < mission.GetTermsCount(); i++)
				{
					DbMission.Terms terms = mission.GetTerms(i);
					terms.Type = Utility.GetValueInt32(bytes, ref offset);
					terms.Target = Utility.GetValueInt32(bytes, ref offset);
					terms.Limit = Utility.GetValueInt32(bytes, ref offset);
				}
				m_dic.Add(mission.Id, mission);
			}
		}

		/// <summary>
		/// The mission of that number (1 on); null when there is none.
		/// </summary>
		public DbMission GetDbMission(int missionNo)
		{
			DbMission mission;
			m_dic.TryGetValue(missionNo, out mission);
			return mission;
		}

		public int Count
		{
			get { return m_dic.Count; }
		}
	}
}
