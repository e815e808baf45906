// Game-server stand-in: multiplay rooms (hiroba).
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// A player joins a room of a Noah party while it runs and has room; the first post gives the
	/// join reward, the best score counts; when the room has ended its top three get the ranking
	/// reward, collected once.
	/// </summary>
	public static class MultiActions
	{
		public const int RankedGrades = 3;

		/// <summary>
		/// One entry a room that ended since the player posted in it, with the player's grade and,
		/// in the top three, the ranking reward.
		/// </summary>
		public static object ChkHirobaEnd(World world, User user, JsonData param)
		{
			long now = World.Now();
			List<object> incentives = new List<object>();
			foreach (Room room in world.Rooms.Where(r => r.End <= now))
			{
				RoomMember member;
				if (!room.Members.TryGetValue(user.UserId, out member) || !member.Posted || member.RankingTaken)
				{
					continue;
				}
				member.RankingTaken = true;
				int grade = 1 + room.Members.Values.Count(m => m.Posted && m.Score > member.Score);
				Item reward = (grade <= RankedGrades) ? room.RankingIncentive : new Item(0, 0);
				if (reward.Num > 0)
				{
					user.Add(reward.ItemId, reward.Num);
				}
				incentives.Add(new { ruleId = room.RuleId, grade = grade, score = member.Score, itemId = reward.ItemId, numItem = reward.Num, name = room.Name, dailyFlg = room.DailyFlg });
			}
			return new { incentives = incentives };
		}

		public static object GetHirobaData(World world, User user, JsonData param)
		{
			int hirobaId = (int)param["hirobaId"];
			int noahPartyId = (int)param["noahPartyId"];
			Room room = world.Rooms.Find(r => r.HirobaId == hirobaId && r.NoahPartyId == noahPartyId);
			if (room == null || room.End <= World.Now() || (!room.Members.ContainsKey(user.UserId) && room.Members.Count >= room.NumMaxJoin))
			{
				throw new Refused(Status.GetHirobaDataFailed, "room " + hirobaId + " cannot be joined");
			}
			if (!room.Members.ContainsKey(user.UserId))
			{
				room.Members.Add(user.UserId, new RoomMember());
			}
			return new { hirobaData = HirobaData(room, user) };
		}

		public static object Start(World world, User user, JsonData param)
		{
			Joined(world, user, (int)param["hirobaId"]);
			user.SelectCharacter = world.UnlockedCharacter(user, (int)param["characterId"]);
			return new { };
		}

		/// <summary>
		/// Counts a run: the rings and time in any case, the score unless closed, and the join
		/// reward on the first post.
		/// </summary>
		public static object PostResult(World world, User user, JsonData param)
		{
			Room room = Joined(world, user, (int)param["hirobaId"]);
			RoomMember member = room.Members[user.UserId];
			user.Add(World.Rings, (long)param["numRings"]);
			user.TotalPlaytime += (long)param["time"] / 1000;
			if (!(bool)param["closed"])
			{
				member.Score = member.Posted ? System.Math.Max(member.Score, (long)param["score"]) : (long)param["score"];
				member.Posted = true;
			}
			Item incentive = null;
			if (!member.IncentiveTaken)
			{
				member.IncentiveTaken = true;
				incentive = room.Incentive;
				user.Add(incentive.ItemId, incentive.Num);
			}
			return new { playerState = world.PlayerState(user), hirobaData = HirobaData(room, user), incentive = World.ItemJson(incentive) };
		}

		/// <summary>
		/// The room the player joined; refuses an ended one with AlreadyHirobaEnd.
		/// </summary>
		private static Room Joined(World world, User user, int hirobaId)
		{
			Room room = world.Rooms.Find(r => r.HirobaId == hirobaId);
			if (room == null || !room.Members.ContainsKey(user.UserId))
			{
				throw new Refused(Status.OtherError, "room " + hirobaId + " not joined");
			}
			if (room.End <= World.Now())
			{
				throw new Refused(Status.AlreadyHirobaEnd, "room " + hirobaId + " has ended");
			}
			return room;
		}

		private static object HirobaData(Room room, User user)
		{
			RoomMember member = room.Members[user.UserId];
			return new
			{
				hirobaId = room.HirobaId,
				name = room.Name,
				hirobaEndDt = (int)room.End,
				numJoin = room.Members.Count,
				numMaxJoin = room.NumMaxJoin,
				ruleId = room.RuleId,
				incentive = World.ItemJson(room.Incentive),
				incentiveFlg = member.IncentiveTaken ? 1 : 0,
				incentiveRanking = World.ItemJson(room.RankingIncentive),
				incentiveFlgRanking = member.RankingTaken ? 1 : 0,
				dailyFlg = room.DailyFlg,
			};
		}
	}
}
