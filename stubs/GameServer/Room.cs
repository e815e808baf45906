// Game-server stand-in: a multiplay room (hiroba) of a Noah party.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// A room: its Noah party, rule, size, end (Unix time), the reward for a first post, the
	/// reward of the top three when it ends, and its members by user id.
	/// </summary>
	public class Room
	{
		public int HirobaId;
		public int NoahPartyId;
		public string Name;
		public int RuleId;
		public int NumMaxJoin;
		public long End;
		public int DailyFlg;
		public Item Incentive;
		public Item RankingIncentive;
		public Dictionary<string, RoomMember> Members = new Dictionary<string, RoomMember>();
	}
}
