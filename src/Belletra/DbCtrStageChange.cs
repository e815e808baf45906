using System.Collections.Generic;

namespace Belletra
{
	/// <summary>
	/// Which stage (spring type) comes next, per spring table; each row is a table, a stage and
	/// its weight, all 32-bit. A table's stages are drawn like lots: each stage as many times as
	/// its weight before the lots are put back, and InitSelect puts all of them back.
	/// </summary>
	public class DbCtrStageChange : DbCtrBase
	{
		private class Lot
		{
			public int m_table;
			public int m_stage;
			public int m_weight;
			public int m_left;
		}

		private List<Lot> m_lots = new List<Lot>();

		public override void Clear()
		{
			m_lots.Clear();
		}

		public override void Make(byte[] bytes, DbPackFileInfo fileInfo)
		{
			int offset = fileInfo.offset;
			while (offset < fileInfo.end)
			{
				Lot lot = new Lot();
				lot.m_table = Utility.GetValueInt32(bytes, ref offset);
				lot.m_stage = Utility.GetValueInt32(bytes, ref offset);
				lot.m_weight = Utility.GetValueInt32(bytes, ref offset);
				lot.m_left = lot.m_weight;
				m_lots.Add(lot);
			}
		}

		/// <summary>
		/// Puts every lot back.
		/// </summary>
		public void InitSelect()
		{
			foreach (Lot lot in m_lots)
			{
				lot.m_left = lot.m_weight;
			}
		}

		/// <summary>
		/// Draws the next stage of springTable; 0 when the table has no stages.
		/// </summary>
		public int GetNextStage(int springTable, System.Random rnd)
		{
			int left = CountLeft(springTable);
			if (left == 0)
			{
				foreach (Lot lot in m_lots)
				{
					if (lot.m_table == springTable)
					{
						lot.m_left = lot.m_weight;
					}
				}
				left = CountLeft(springTable);
			}
			int draw = (left > 0) ? rnd.Next(left) : 0;
			foreach (Lot lot in m_lots)
			{
				if (lot.m_table != springTable)
				{
					continue;
				}
				if (draw < lot.m_left)
				{
					lot.m_left--;
					return lot.m_stage;
				}
				draw -= lot.m_left;
			}
			return 0;
		}

		private int CountLeft(int springTable)
		{
			int left = 0;
			foreach (Lot lot in m_lots)
			{
				if (lot.m_table == springTable)
				{
					left += lot.m_left;
				}
			}
			return left;
		}
	}
}
