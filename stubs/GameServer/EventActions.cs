// Game-server stand-in: event runs, the event ranking and the last event's result.
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Runs of the running event count by its type; the ranking orders its players by points.
	/// </summary>
	public static class EventActions
	{
		/// <summary>
		/// Rows a ranking page holds, and the player's row on the friends' board.
		/// </summary>
		public const int PageSize = 20;
		public const int MyselfIndex = 2;

		public static object Start(World world, User user, JsonData param)
		{
			GameEvent gameEvent = Running(world);
			user.SelectCharacter = world.UnlockedCharacter(user, (int)param["characterId"]);
			user.StartedEventId = gameEvent.Id;
			return new { playerState = world.PlayerState(user), eventData = EventData(gameEvent, user) };
		}

		/// <summary>
		/// Ends the started run: unless closed, its value (picked by the event's type) becomes the
		/// points (best kept, or added up); titles whose points are newly reached are given.
		/// </summary>
		public static object PostResult(World world, User user, JsonData param)
		{
			GameEvent gameEvent = Running(world);
			if (user.StartedEventId != gameEvent.Id)
			{
				throw new Refused(Status.OtherError, "no event run started");
			}
			user.StartedEventId = 0;
			user.Add(World.Rings, (long)param["numRings"]);
			user.TotalPlaytime += (long)param["time"];
			List<int> titleIds = new List<int>();
			if (!(bool)param["closed"])
			{
				string[] counted = { "score", "distance", "enemy", "time", "numRings", "pearl" };
				int value = (int)(long)param[counted[(gameEvent.Type - 1) / 2]];
				int before;
				gameEvent.Points.TryGetValue(user.UserId, out before);
				int after = (gameEvent.Type % 2 == 1) ? System.Math.Max(before, value) : before + value;
				gameEvent.Points[user.UserId] = after;
				foreach (KeyValuePair<int, int> reward in gameEvent.TitleRewards.Where(r => r.Key > before && r.Key <= after && !user.Titles.Contains(r.Value)))
				{
					user.Titles.Add(reward.Value);
					titleIds.Add(reward.Value);
				}
			}
			return new { playerState = world.PlayerState(user), eventData = EventData(gameEvent, user), titleIds = titleIds };
		}

		/// <summary>
		/// A page of the running event's ranking: from the top (all-players board), with the
		/// player at MyselfIndex (friends' board), or the page above or below a listed user.
		/// </summary>
		public static object GetLeaderboardEntries(World world, User user, JsonData param)
		{
			List<string> ranking = Running(world).Ranking();
			string listUserId = World.Text(param, "listUserId");
			int start;
			int end;
			if (listUserId.Length == 0)
			{
				start = (bool)param["isAllBoard"] ? 0 : System.Math.Max(0, ranking.IndexOf(user.UserId) - MyselfIndex);
				end = start + PageSize;
			}
			else
			{
				int anchor = ranking.IndexOf(listUserId);
				if (anchor < 0)
				{
					throw new Refused(Status.OtherError, "user " + listUserId + " not ranked");
				}
				start = (bool)param["isUpper"] ? System.Math.Max(0, anchor - PageSize) : anchor + 1;
				end = (bool)param["isUpper"] ? anchor : anchor + 1 + PageSize;
			}
			List<object> entries = new List<object>();
			for (int i = start; i < System.Math.Min(end, ranking.Count); i++)
			{
				entries.Add(new { userId = ranking[i], order = i + 1 });
			}
			return new { entries = entries };
		}

		/// <summary>
		/// The player's rank and points in the event that ended last (0 and 0 when not in it); it
		/// then no longer waits at login.
		/// </summary>
		public static object GetLastWeekRanking(World world, User user, JsonData param)
		{
			GameEvent last = world.LastEndedEvent();
			int order = 0;
			int point = 0;
			if (last != null && last.Points.TryGetValue(user.UserId, out point))
			{
				order = last.Ranking().IndexOf(user.UserId) + 1;
				user.SeenRankingEventId = last.Id;
			}
			return new { order = order, point = point };
		}

		private static GameEvent Running(World world)
		{
			GameEvent gameEvent = world.RunningEvent();
			if (gameEvent == null)
			{
				throw new Refused(Status.OtherError, "no event running");
			}
			return gameEvent;
		}

		private static object EventData(GameEvent gameEvent, User user)
		{
			int point;
			gameEvent.Points.TryGetValue(user.UserId, out point);
			return new { type = gameEvent.Type, point = point };
		}
	}
}
