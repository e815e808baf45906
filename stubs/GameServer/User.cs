// Game-server stand-in: a player's account and state.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// A player: the account (ids, session and the sessions newer logins ended, transfer code and
	/// password), the profile, the items, characters, titles, tutorials, presents and messages, and
	/// the progress in missions, events and last rankings.
	/// </summary>
	public class User
	{
		public string LoginId;
		public string UserId;
		public string NoahId;
		public string SessionId;
		public List<string> EndedSessions = new List<string>();
		public HashSet<long> SeqNums = new HashSet<long>();
		public string TransferCode;
		public string TransferPassword;

		public string NickName = string.Empty;
		public bool AgreementFlg = true;
		public int BirthYear;
		public int BirthMonth;
		public int NumBuyRedRings;
		public long TotalPlaytime;

		public Dictionary<int, int> Items = new Dictionary<int, int>();
		public bool[] Unlocked;
		public int SelectCharacter;
		public HashSet<int> Titles = new HashSet<int>();
		public int TitleId;
		public HashSet<int> CompletedTutorials = new HashSet<int>();
		public List<Item> Presents = new List<Item>();
		public List<string> Messages = new List<string>();

		public Dictionary<int, Progress> Missions = new Dictionary<int, Progress>();
		public int MissionMapId = 1;
		public int PrevMissionMapId;
		public int PrevMissionId;
		public int StartedMissionId;
		public int StartedEventId;
		public int SeenRankingEventId;

		public int Count(int itemId)
		{
			int num;
			return Items.TryGetValue(itemId, out num) ? num : 0;
		}

		public void Add(int itemId, long num)
		{
			Items[itemId] = Count(itemId) + (int)num;
		}

		public Progress MissionProgress(int missionId)
		{
			Progress progress;
			if (!Missions.TryGetValue(missionId, out progress))
			{
				progress = new Progress();
				Missions.Add(missionId, progress);
			}
			return progress;
		}
	}
}
