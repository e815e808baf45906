using System;
using System.Collections.Generic;

namespace Belletra
{
	/// <summary>
	/// The characters' periods by character id; each row is the id (32-bit), the open and close
	/// dates (64-bit UNIX seconds) and 5 reserved 32-bit values.
	/// </summary>
	public class DbCtrCharacter : DbCtrBase
	{
		private Dictionary<int, DbCharacter> m_dic = new Dictionary<int, DbCharacter>();

		public override void Clear()
		{
			m_dic.Clear();
		}

		public override void Make(byte[] bytes, DbPackFileInfo fileInfo)
		{
			int offset = fileInfo.offset;
			while (offset < fileInfo.end)
			{
				DbCharacter character = new DbCharacter();
				character.Id = Utility.GetValueInt32(bytes, ref offset);
				character.OpenDate = BitConverter.ToInt64(bytes, offset);
				character.CloseDate = BitConverter.ToInt64(bytes, offset + 8);
				offset += 16;
				for (int i = 0; i < DbCharacter.ReserveCount; i++)
				{
					character.SetReserve(i, Utility.GetValueInt32(bytes, ref offset));
				}
				m_dic.Add(character.Id, character);
			}
		}

		/// <summary>
		/// The character of that id; null when there is none.
		/// </summary>
		public DbCharacter GetDbCharacter(int characterId)
		{
			DbCharacter character;
			m_dic.TryGetValue(characterId, out character);
			return character;
		}
	}
}
