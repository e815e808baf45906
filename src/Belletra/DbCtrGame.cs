namespace Belletra
{
	/// <summary>
	/// The game's tuning values: one row of DbGameInfo's values in their declared order, each a
	/// 32-bit value in thousandths.
	/// </summary>
	public class DbCtrGame : DbCtrBase
	{
		private DbGameInfo m_info = null;

		public override void Clear()
		{
			m_info = null;
		}

		public override void Make(byte[] bytes, DbPackFileInfo fileInfo)
		{
			if (fileInfo.offset >= fileInfo.end)
			{
				return;
			}
			int offset = fileInfo.offset;
			float[] v = new float[18];
			for (int i = 0; i < v.Length; i++)
			{
				v[i] = Utility.GetValueInt32(bytes, ref offset) / 1000.0f;
			}
			DbGameInfo info = new DbGameInfo();
			info.MagnetDuration = v[0];
			info.ShieldDuration = v[1];
			info.FeverDuration = v[2];
			info.StreakScore = v[3];
			info.EnemyScoreRolling = v[4];
			info.EnemyScoreHoming = v[5];
			info.EnemyScoreDiving = v[6];
			info.MileageScore = v[7];
			info.GoldEnemyComboMag = v[8];
			info.DefaultSpeed = v[9];
			info.MaxSpeed = v[10];
			info.PearlScoreGold = v[11];
			info.PearlScoreSilver = v[12];
			info.PearlScoreCopper = v[13];
			info.ForwardAttackRecoveryTime = v[14];
			info.EvenDashLength = v[15];
			info.FeverCount = v[16];
			info.DamageRingInSpeedLvRule = v[17];
			m_info = info;
		}

		/// <summary>
		/// The tuning values; null before the table is read.
		/// </summary>
		public DbGameInfo GetDbGameInfo()
		{
			return m_info;
		}
	}
}
