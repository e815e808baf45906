// Game-server stand-in: the mileage maps and mission runs.
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Maps up to the furthest one reached; a mission run starts on an open mission and its
	/// result clears it, gives the rewards of the stars first got and opens the next one.
	/// </summary>
	public static class MissionActions
	{
		public static object GetMapData(World world, User user, JsonData param)
		{
			int mapId = (int)param["mapId"];
			MissionMap map = world.Maps.Find(m => m.Id == mapId);
			if (map == null || mapId > user.MissionMapId)
			{
				throw new Refused(Status.OtherError, "map " + mapId + " not reached");
			}
			int location = map.Missions.FindLastIndex(m => user.MissionProgress(m.Id).Status != 0);
			return new
			{
				mapData = new
				{
					mapId = map.Id,
					location = location,
					mapData = map.Layout,
					landData = map.Land,
					missions = map.Missions.Select(m => new
					{
						missionId = m.Id,
						status = user.MissionProgress(m.Id).Status,
						clearGrade = user.MissionProgress(m.Id).ClearGrade,
						bestScore = user.MissionProgress(m.Id).BestScore,
						incentives = m.Incentives.Values.Select(World.ItemJson).ToList(),
					}).ToList(),
				},
			};
		}

		/// <summary>
		/// Starts an open mission with an unlocked character, using up one of each modifier item.
		/// </summary>
		public static object Start(World world, User user, JsonData param)
		{
			int missionId = (int)param["missionId"];
			MissionMap map = world.MapOf(missionId);
			if (map == null || user.MissionProgress(missionId).Status == 0)
			{
				throw new Refused(Status.OtherError, "mission " + missionId + " not open");
			}
			user.SelectCharacter = world.UnlockedCharacter(user, (int)param["characterId"]);
			JsonData modifiers = param["modifiers"];
			for (int i = 0; i < modifiers.Count; i++)
			{
				if (user.Count((int)modifiers[i]) < 1)
				{
					throw new Refused(Status.OtherError, "no item " + (int)modifiers[i]);
				}
			}
			for (int i = 0; i < modifiers.Count; i++)
			{
				user.Add((int)modifiers[i], -1);
			}
			user.StartedMissionId = missionId;
			user.PrevMissionMapId = map.Id;
			user.PrevMissionId = missionId;
			return new { playerState = world.PlayerState(user) };
		}

		/// <summary>
		/// Ends the started run: the rings count in any case; a run with a grade that was not
		/// closed clears the mission. The grade is the client's star flags (1 clear, 2 the
		/// mission's Star2 character, 4 the speed level); reward k is paid when bit k - 1 is new.
		/// </summary>
		public static object PostResult(World world, User user, JsonData param)
		{
			int missionId = user.StartedMissionId;
			if (missionId == 0)
			{
				throw new Refused(Status.OtherError, "no mission started");
			}
			user.StartedMissionId = 0;
			long score = (long)param["score"];
			int grade = (int)param["grade"];
			bool cleared = grade > 0 && !(bool)param["closed"];
			user.Add(World.Rings, (long)param["numRings"]);
			user.Add(World.RedStarRings, (long)param["numRedStarRings"]);

			MissionMap map = world.MapOf(missionId);
			int index = map.Missions.FindIndex(m => m.Id == missionId);
			Mission mission = map.Missions[index];
			Progress progress = user.MissionProgress(missionId);
			List<object> incentives = new List<object>();
			int releaseCharacterId = 0;
			int nextMissionId = 0;
			if (cleared)
			{
				foreach (KeyValuePair<int, Item> incentive in mission.Incentives.Where(i => i.Key > 0 && (grade & ~progress.ClearGrade & (1 << (i.Key - 1))) != 0))
				{
					user.Add(incentive.Value.ItemId, incentive.Value.Num);
					incentives.Add(new { itemId = incentive.Value.ItemId, num = incentive.Value.Num, grade = incentive.Key });
				}
				if (progress.Status != 1 && mission.ReleaseCharacter >= 0 && !user.Unlocked[mission.ReleaseCharacter])
				{
					user.Unlocked[mission.ReleaseCharacter] = true;
					releaseCharacterId = World.CharacterIdType * 10000 + mission.ReleaseCharacter;
				}
				progress.Status = 1;
				progress.ClearGrade |= grade;
				progress.BestScore = System.Math.Max(progress.BestScore, score);

				MissionMap nextMap = (index + 1 < map.Missions.Count) ? map : world.Maps.ElementAtOrDefault(world.Maps.IndexOf(map) + 1);
				if (nextMap != null)
				{
					Mission next = (nextMap == map) ? map.Missions[index + 1] : nextMap.Missions[0];
					Progress nextProgress = user.MissionProgress(next.Id);
					if (nextProgress.Status == 0)
					{
						nextProgress.Status = 2;
					}
					user.MissionMapId = System.Math.Max(user.MissionMapId, nextMap.Id);
					nextMissionId = next.Id;
				}
			}
			return new
			{
				playerState = world.PlayerState(user),
				releaseCharacterId = releaseCharacterId,
				bestScore = progress.BestScore,
				incentives = incentives,
				nextMissionId = nextMissionId,
			};
		}
	}
}
