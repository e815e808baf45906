/*
 * Holds a skill table read as rows of a level plus eleven integer columns, where skill id n maps
 * to column n-1 and ids from 5 upward are per-character exclusive skills. Row 0 carries ability
 * ids and level L is read from row L+1, so GetAbilityID, GetSkillParameter and the Ex wrappers all
 * index mInfo through that offset.
 */
using System.Collections.Generic;

namespace Belletra
{
	public class DbCtrSkill : DbCtrBase
	{
		private const int EXCLUSIVE_SKILL_INDEX = 4;

		List<DbSkill> mInfo;
		/// <summary>
		/// Per column, the number of loaded rows with a positive level and a positive value there;
		/// GetLevelMax returns it as the maximum level.
		/// </summary>
		int[] mLevelMax;

		public DbCtrSkill()
		{
			mInfo = new List<DbSkill>(8);
			mLevelMax = new int[11];
		}

		override public void Clear()
		{
			mInfo.Clear();
			System.Array.Clear(mLevelMax, 0, mLevelMax.Length);
		}

		override public void Make(byte[] bytes, DbPackFileInfo fileInfo)
		{
			if (fileInfo == null){
				return;
			}

			int offset = fileInfo.offset;
			int end = fileInfo.end;

			while(offset < end){
				DbSkill param = new DbSkill();

				// レベル設定
				param.Level = Utility.GetValueInt32(bytes, ref offset);

				// 各パラメータ設定
				for(int i = 0; i < 11; i++){
					int p = Utility.GetValueInt32(bytes, ref offset);

					param.SetParam(i, p);

					// Counts accumulate across Make calls until Clear resets them.
					if (param.Level > 0){
						if (p > 0){
							mLevelMax[i]++;
						}
					}
				}

				mInfo.Add(param);
			}
		}

		/// <summary>
		/// Level 0 reads row 1 because row 0 holds ability ids; Count likewise leaves that row out.
		/// </summary>
		public DbSkill GetDbSkill(int level)
		{
			return mInfo[level + 1];
		}

		public int Count { get { return mInfo.Count - 1; } }

		private int GetSkillIndex(int skillId)
		{
			return (skillId - 1);
		}

		public bool IsExclusiveSkill(int skillId)
		{
			return (GetSkillIndex(skillId) >= EXCLUSIVE_SKILL_INDEX);
		}

		/// <summary>
		/// 技の毎レベルの値（技の効果）を取得
		/// </summary>
		/// <returns>技の値</returns>
		/// <param name="skillId">スキルの ID</param>
		/// <param name="level">レベル</param>
		public int GetSkillParameter(int skillId, int level)
		{
			// For skillId 3 at level 2 this reads column 2 of row 3.
			return GetDbSkill(level).GetParam(GetSkillIndex(skillId));
		}

		public int GetExSkillParameter(int charaIndex, int level)
		{
			// Character 0 maps to column 4, whose skill id is 5; with 11 columns, charaIndex must
			// stay below 7.
			return GetSkillParameter(EXCLUSIVE_SKILL_INDEX + 1 + charaIndex, level);
		}

		/// <summary>
		/// アビリティの ID を取得
		/// </summary>
		/// <returns>アビリティの ID</returns>
		/// <param name="skillId">技 ID</param>
		public int GetAbilityID(int skillId)
		{
			return GetAbilityID(skillId, 0);
		}

		public int GetAbilityID(int skillId, int level)
		{
			int skill_index = GetSkillIndex(skillId);

			DbSkill skill = mInfo[0];			// 値の入ってるデータを TOP に置いている
			int id = skill.GetParam(skill_index);

			// A non-positive top-row entry means the ability id is taken from the given level's
			// row instead; IsAbilityAddType reports exactly that case.
			if (id <= 0){
				skill = GetDbSkill(level);
				id = skill.GetParam(skill_index);
			}

			return id;
		}

		public int GetExAbilityID(int charaIndex)
		{
			return GetAbilityID(EXCLUSIVE_SKILL_INDEX + 1 + charaIndex, 0);
		}

		public int GetExAbilityID(int charaIndex, int level)
		{
			return GetAbilityID(EXCLUSIVE_SKILL_INDEX + 1 + charaIndex, level);
		}

		public bool IsAbilityAddType(int skillId)
		{
			int skill_index = GetSkillIndex(skillId);

			return (mInfo[0].GetParam(skill_index) <= 0);
		}

		/// <summary>
		/// スキルの取得最大のレベルを取得
		/// </summary>
		/// <returns>レベル</returns>
		/// <param name="skillId">スキル ID</param>
		public int GetLevelMax(int skillId)
		{
			return mLevelMax[GetSkillIndex(skillId)];
		}

		public int GetExLevelMax(int charaIndex)
		{
			// Column 4 for character 0, the same column GetExSkillParameter and GetExAbilityID
			// use.
			return mLevelMax[EXCLUSIVE_SKILL_INDEX + charaIndex];
		}
	}
}
