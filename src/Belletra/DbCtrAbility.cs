using System.Collections.Generic;

namespace Belletra
{
	/// <summary>
	/// The abilities by ability id; each row is the id (32-bit), whether its value has levels
	/// (byte), its param type (byte, see DbAbilityInfo), 2 reserved bytes and 5 reserved 32-bit
	/// values.
	/// </summary>
	public class DbCtrAbility : DbCtrBase
	{
		private Dictionary<int, DbAbility> m_abilities = new Dictionary<int, DbAbility>();
		private Dictionary<int, DbAbilityInfo> m_infos = new Dictionary<int, DbAbilityInfo>();

		public override void Clear()
		{
			m_abilities.Clear();
			m_infos.Clear();
		}

		public override void Make(byte[] bytes, DbPackFileInfo fileInfo)
		{
			int offset = fileInfo.offset;
			while (offset < fileInfo.end)
			{
				DbAbility ability = new DbAbility();
				DbAbilityInfo info = new DbAbilityInfo();
				ability.Id = Utility.GetValueInt32(bytes, ref offset);
				ability.IsExistParam = Utility.GetValueByte(bytes, ref offset);
				info.paramType = Utility.GetValueByte(bytes, ref offset);
				offset += 2;
				for (int i = 0; i < DbAbility.ReserveCount; i++)
				{
					ability.SetReserve(i, Utility.GetValueInt32(bytes, ref offset));
				}
				m_abilities.Add(ability.Id, ability);
				m_infos.Add(ability.Id, info);
			}
		}

		/// <summary>
		/// The ability of that id; null when there is none.
		/// </summary>
		public DbAbility GetDbAbility(int abilityId)
		{
			DbAbility ability;
			m_abilities.TryGetValue(abilityId, out ability);
			return ability;
		}

		/// <summary>
		/// How the ability's value reads; null when there is none.
		/// </summary>
		public DbAbilityInfo GetDbAbilityInfo(int abilityId)
		{
			DbAbilityInfo info;
			m_infos.TryGetValue(abilityId, out info);
			return info;
		}
	}
}
