using System.Collections.Generic;
using Belletra;
using Xunit;

public class ServerPlayTests : ServerTests
{
	private const int Sonic = 300000;

	[Fact]
	public void MapDataReplacesTheMapOfItsIdUpToTheFurthestMapReached()
	{
		Login();
		ServerInterface.MissionState.mapList.Add(new ServerMissionMapData { mapId = 1 });

		ServerMissionMapData map = (ServerMissionMapData)Succeeds("ServerGetMapData", 1)[0];

		Assert.Same(map, Assert.Single(ServerInterface.MissionState.mapList));
		Assert.Equal(new[] { 2, 0, 0 }, map.missionList.ConvertAll(m => m.status));
		Assert.Equal(0, map.location);
		Assert.Equal(3, map.missionList[0].incentiveList.Count);
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerGetMapData", 2));
	}

	[Fact]
	public void AMissionRunClearsTheMissionGivesTheRewardsOfItsNewStarsAndOpensTheNext()
	{
		GameServer.User user = Login();
		user.Add(GameServer.World.Rings, -user.Count(GameServer.World.Rings));
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerMissionPostResult", 1000L, 10L, 5L, 0L, false, 1));

		Succeeds("ServerMissionStart", new List<int>(), 1, Sonic);
		Assert.Equal(1, ServerInterface.PlayerState.m_prevMissionId);
		object[] result = Succeeds("ServerMissionPostResult", 1234L, 500L, 50L, 0L, false, 5);

		Assert.Same(result[0], Assert.IsType<ServerPlayerState>(result[0]));
		Assert.Equal(new object[] { 0, 1234 }, result[1..3]);
		Assert.Equal(new[] { 1, 3 }, ((List<ServerMissionIncentiveData>)result[3]).ConvertAll(i => i.m_grade));
		Assert.Equal(2, result[4]);
		Assert.Equal(50 + 100, user.Count(GameServer.World.Rings));
		Succeeds("ServerMissionStart", null, 1, Sonic);
		Assert.Equal(new[] { 2 }, ((List<ServerMissionIncentiveData>)Succeeds("ServerMissionPostResult", 10L, 1L, 0L, 0L, false, 3)[3]).ConvertAll(i => i.m_grade));
		ServerMissionMapData map = (ServerMissionMapData)Succeeds("ServerGetMapData", 1)[0];
		Assert.Equal(new[] { 1, 2, 0 }, map.missionList.ConvertAll(m => m.status));
		Assert.Equal(7, map.missionList[0].clearGrade);
	}

	[Fact]
	public void ALaterMissionReleasesItsCharacterAndLeadsToTheNextMap()
	{
		GameServer.User user = Login();
		user.MissionProgress(3).Status = 2;
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerMissionStart", new List<int> { 12345 }, 3, Sonic));
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerMissionStart", null, 3, Sonic + 1));

		Succeeds("ServerMissionStart", null, 3, Sonic);
		object[] result = Succeeds("ServerMissionPostResult", 10L, 1L, 0L, 0L, false, 1);

		Assert.Equal(Sonic + 1, result[1]);
		Assert.Equal(4, result[4]);
		Assert.Equal(2, ServerInterface.PlayerState.m_missionMapId);
		Assert.Equal(ServerCharacterState.CharacterStatus.Unlocked, ServerInterface.PlayerState.CharacterState(CharacterManager.Type.Tails).Status);
	}

	[Fact]
	public void EventRunsCountByTheEventTypeAndEarnTitles()
	{
		Login();
		Succeeds("ServerEventStart", Sonic);
		Assert.Equal(1, ServerInterface.EventState.eventData.type);

		object[] result = Succeeds("ServerEventPostResult", 1500L, 10L, 60L, 5L, 3L, 1L, false);
		Assert.Equal(new List<int> { 2 }, result[1]);
		Succeeds("ServerEventStart", Sonic);
		Succeeds("ServerEventPostResult", 900L, 10L, 60L, 5L, 3L, 1L, false);
		Assert.Equal(1500, ServerInterface.EventState.eventData.point);
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerEventPostResult", 900L, 10L, 60L, 5L, 3L, 1L, false));

		m_world.Events[0].Type = 4;
		Succeeds("ServerEventStart", Sonic);
		Succeeds("ServerEventPostResult", 900L, 10L, 60L, 5L, 3L, 1L, false);
		Assert.Equal(1510, ServerInterface.EventState.eventData.point);
	}

	[Fact]
	public void LeaderboardPagesTheRankingFromTheTopAroundThePlayerAndPastAListedUser()
	{
		GameServer.User user = Login();
		for (int i = 1; i <= 30; i++)
		{
			m_world.Events[0].Points.Add("u" + i.ToString("d2"), 1000 - i * 10);
		}
		m_world.Events[0].Points.Add(user.UserId, 745);

		object[] all = Succeeds("ServerGetLeaderboardEntries", true, false, string.Empty);
		List<ServerEventEntry> top = (List<ServerEventEntry>)all[1];
		List<ServerEventEntry> friends = (List<ServerEventEntry>)Succeeds("ServerGetLeaderboardEntries", false, false, string.Empty)[1];
		List<ServerEventEntry> below = (List<ServerEventEntry>)Succeeds("ServerGetLeaderboardEntries", false, false, friends[friends.Count - 1].userId)[1];
		List<ServerEventEntry> above = (List<ServerEventEntry>)Succeeds("ServerGetLeaderboardEntries", false, true, friends[0].userId)[1];

		Assert.Equal(user.UserId, all[0]);
		Assert.Equal(20, top.Count);
		Assert.Equal(new[] { "u01", "u20" }, new[] { top[0].userId, top[19].userId });
		Assert.Equal(24, friends[0].order);
		Assert.Equal(user.UserId, friends[2].userId);
		Assert.Equal(8, friends.Count);
		Assert.Empty(below);
		Assert.Equal(new[] { 4, 23 }, new[] { above[0].order, above[19].order });
	}

	[Fact]
	public void ARoomIsJoinedRunAndRewardedWhenItEnds()
	{
		GameServer.User user = Login();
		GameServer.Room room = m_world.Rooms[0];
		room.Members.Add("other", new GameServer.RoomMember { Posted = true, Score = 5000 });
		Assert.Equal(ServerInterface.StatusCode.GetHirobaDataFailed, Fails("ServerGetHirobaData", 1, 2));

		Succeeds("ServerGetHirobaData", 1, 1);
		Assert.Equal(2, ServerInterface.HirobaData.numJoin);
		Succeeds("ServerMultiStart", Sonic, 1);
		object[] first = Succeeds("ServerPostMultiResults", 3000L, 1L, 60000L, 100L, 10L, 1L, false, 1);
		object[] second = Succeeds("ServerPostMultiResults", 2000L, 1L, 60000L, 100L, 10L, 1L, false, 1);

		Assert.Same(ServerInterface.HirobaData, first[1]);
		Assert.Equal(500, ((ServerItemState)first[2]).m_num);
		Assert.Null(second[2]);
		Assert.Equal(1, ServerInterface.HirobaData.incentiveFlg);
		room.End = 0;
		Assert.Equal(ServerInterface.StatusCode.AlreadyHirobaEnd, Fails("ServerPostMultiResults", 9000L, 1L, 60000L, 100L, 10L, 1L, false, 1));
		ServerMultiPlayRankingIncentive incentive = Assert.Single((List<ServerMultiPlayRankingIncentive>)Succeeds("ServerChkHirobaEnd")[0]);
		Assert.Equal(new object[] { 2, 3000, 10 }, new object[] { incentive.grade, incentive.score, incentive.numItem });
		Assert.Empty((List<ServerMultiPlayRankingIncentive>)Succeeds("ServerChkHirobaEnd")[0]);
		Assert.Equal(50 + 10, user.Count(GameServer.World.RedStarRings));
	}
}
