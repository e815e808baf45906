using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// The game database, read from the packed file "database" on the file server, and the
	/// look-ups on its tables. The packed file holds little-endian values: a header of the table
	/// count n and n pairs (offset, end) giving each table's byte range in the file, in this
	/// order: skill, road pattern, speed-up, mission, game info, stage change, character, item,
	/// ability; then the tables' rows, laid out as each DbCtr class says.
	/// </summary>
	public class DbManager
	{
		private static DbManager s_instance = null;

		private DbCtrSkill m_skill = new DbCtrSkill();
		private DbCtrRoadPattern m_roadPattern = new DbCtrRoadPattern();
		private DbCtrSpeedUp m_speedUp = new DbCtrSpeedUp();
		private DbCtrMission m_mission = new DbCtrMission();
		private DbCtrGame m_game = new DbCtrGame();
		private DbCtrStageChange m_stageChange = new DbCtrStageChange();
		private DbCtrCharacter m_character = new DbCtrCharacter();
		private DbCtrItem m_item = new DbCtrItem();
		private DbCtrAbility m_ability = new DbCtrAbility();
		private DbCtrBase[] m_tables;
		private WWW m_www = null;
		private bool m_isFailed = false;

		private DbManager()
		{
			m_tables = new DbCtrBase[] { m_skill, m_roadPattern, m_speedUp, m_mission, m_game, m_stageChange, m_character, m_item, m_ability };
		}

		/// <summary>
		/// The one DbManager; null before Create.
		/// </summary>
		public static DbManager Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Makes the one DbManager, its tables empty, unless it exists already.
		/// </summary>
		public static void Create()
		{
			if (s_instance == null)
			{
				s_instance = new DbManager();
			}
		}

		/// <summary>
		/// True when no load is under way (the last one ended, well or not).
		/// </summary>
		public bool IsLoaded
		{
			get
			{
				CheckDownload();
				return m_www == null;
			}
		}

		/// <summary>
		/// True when the last load failed; the tables read before stay.
		/// </summary>
		public bool IsFailed
		{
			get
			{
				CheckDownload();
				return m_isFailed;
			}
		}

		/// <summary>
		/// Reads the database file that the update list names (the default one when it names
		/// none).
		/// </summary>
		public void ReDownload()
		{
			string fileName = FileVersionManager.Instance.GetInfo(Constants.FILE_DATABASE).serverName;
			Download(string.IsNullOrEmpty(fileName) ? Constants.FILE_DATABASE + ".bytes" : fileName);
		}

		/// <summary>
		/// Reads the default database file.
		/// </summary>
		public void DefaultDownload()
		{
			Download(Constants.FILE_DATABASE + ".bytes");
		}

		public DbCtrSkill GetDbCtrSkill()
		{
			return m_skill;
		}

		public DbCtrMission GetDbCtrMission()
		{
			return m_mission;
		}

		public DbCtrGame GetDbCtrGame()
		{
			return m_game;
		}

		public DbCtrStageChange GetDbCtrStageChange()
		{
			return m_stageChange;
		}

		/// <summary>
		/// The 3 x 3 points of a mileage road chip (0 a wall), row by row; null for an unknown id.
		/// </summary>
		public int[] GetRoadPattern(int id)
		{
			DbRoadPatternInfo info = m_roadPattern.GetDbRoadPatternInfoById(id);
			if (info == null)
			{
				return null;
			}
			return new int[]
			{
				info.basic_speed, info.min_speed, info.max_speed,
				info.basic_curve, info.min_curve, info.max_curve,
				info.basic_length, info.min_length, info.max_length
			};
		}

		/// <summary>
		/// True when the ability's value has levels (false for on/off abilities and unknown ids).
		/// </summary>
		public bool IsExistAbilityLevelParam(int abilityId)
		{
			DbAbility ability = m_ability.GetDbAbility(abilityId);
			return ability != null && ability.IsExistParam != 0;
		}

		public DbAbilityInfo GetDbAbilityInfo(int abilityId)
		{
			return m_ability.GetDbAbilityInfo(abilityId);
		}

		/// <summary>
		/// The UNIX time from which the character is offered; 0 for an unknown id.
		/// </summary>
		public long GetCharacterOpenDate(int characterId)
		{
			DbCharacter character = m_character.GetDbCharacter(characterId);
			return (character != null) ? character.OpenDate : 0;
		}

		/// <summary>
		/// The UNIX time until which the character is offered; 0 for an unknown id.
		/// </summary>
		public long GetCharacterCloseDate(int characterId)
		{
			DbCharacter character = m_character.GetDbCharacter(characterId);
			return (character != null) ? character.CloseDate : 0;
		}

		/// <summary>
		/// The ability of the item; 0 for an unknown id.
		/// </summary>
		public int GetItemAbilityId(int itemId)
		{
			DbItem item = m_item.GetDbItem(itemId);
			return (item != null) ? item.AbilityId : 0;
		}

		/// <summary>
		/// The raw ability value of the item; 0 for an unknown id.
		/// </summary>
		public int GetItemAbilityValue(int itemId)
		{
			DbItem item = m_item.GetDbItem(itemId);
			return (item != null) ? item.AbilityValue : 0;
		}

		private void Download(string fileName)
		{
			if (m_www != null)
			{
				m_www.Dispose();
			}
			m_isFailed = false;
			m_www = new WWW(Env.MakeFileURL(fileName, false));
			CheckDownload();
		}

		/// <summary>
		/// Reads the tables once the download is done.
		/// </summary>
		private void CheckDownload()
		{
			if (m_www == null || !m_www.isDone)
			{
				return;
			}
			WWW www = m_www;
			m_www = null;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("DbManager: loading the database failed: " + www.error);
				m_isFailed = true;
				return;
			}
			byte[] bytes = www.bytes;
			int offset = 0;
			int count = Utility.GetValueInt32(bytes, ref offset);
			for (int i = 0; i < m_tables.Length; i++)
			{
				DbPackFileInfo range = new DbPackFileInfo();
				if (i < count)
				{
					range.offset = Utility.GetValueInt32(bytes, ref offset);
					range.end = Utility.GetValueInt32(bytes, ref offset);
				}
				m_tables[i].Clear();
				m_tables[i].Make(bytes, range);
			}
		}
	}
}
