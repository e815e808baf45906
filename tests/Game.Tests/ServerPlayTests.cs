/*
 * Runs mission play and multiplayer rooms through the client's requests against the in-process
 * server. The tests check map data replacing the client's copy, mission start and result posting
 * with rewards and unlocks, and the ranking reward of an ended room. Where a test needs a
 * particular server state, it edits the server world or the user before sending requests.
 */
using System.Collections.Generic;
using Belletra;
using Xunit;

public class ServerPlayTests : ServerTests
{
	/// <summary>
	/// The character id used to start runs; Sonic + 1 is the character that mission 3 releases
	/// below.
	/// </summary>
	private const int Sonic = 300000;

	[Fact]
	public void MapDataReplacesTheMapOfItsIdUpToTheFurthestMapReached()
	{
		Login();
		// A placeholder map 1 is added first; the reply replaces it by id instead of adding a
		// second entry, so one map remains and it is the returned object.
		ServerInterface.MissionState.mapList.Add(new ServerMissionMapData { mapId = 1 });

		ServerMissionMapData map = (ServerMissionMapData)Succeeds("ServerGetMapData", 1)[0];

		Assert.Same(map, Assert.Single(ServerInterface.MissionState.mapList));
		// A new player's first mission has status 2 and the other two 0.
		Assert.Equal(new[] { 2, 0, 0 }, map.missionList.ConvertAll(m => m.status));
		Assert.Equal(0, map.location);
		Assert.Equal(3, map.missionList[0].incentiveList.Count);
		// Map 2 has not been reached, so asking for it fails.
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerGetMapData", 2));
	}

	[Fact]
	public void AMissionRunClearsTheMissionGivesTheRewardsOfItsNewStarsAndOpensTheNext()
	{
		GameServer.User user = Login();
		// Rings are set to zero by adding minus the current count; a result posted before any
		// start fails.
		user.Add(GameServer.World.Rings, -user.Count(GameServer.World.Rings));
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerMissionPostResult", 1000L, 10L, 5L, 0L, false, 1));

		Succeeds("ServerMissionStart", new List<int>(), 1, Sonic);
		Assert.Equal(1, ServerInterface.PlayerState.m_prevMissionId);
		object[] result = Succeeds("ServerMissionPostResult", 1234L, 500L, 50L, 0L, false, 5);

		Assert.Same(result[0], Assert.IsType<ServerPlayerState>(result[0]));
		// The range yields elements 1 and 2 of the reply, here 0 and 1234; element 3 lists the
		// grades earned (1 and 3), and element 4 is the next mission, 2.
		Assert.Equal(new object[] { 0, 1234 }, result[1..3]);
		Assert.Equal(new[] { 1, 3 }, ((List<ServerMissionIncentiveData>)result[3]).ConvertAll(i => i.m_grade));
		Assert.Equal(2, result[4]);
		// The 50 rings posted in the run plus 100 more end up on the server.
		Assert.Equal(50 + 100, user.Count(GameServer.World.Rings));
		Succeeds("ServerMissionStart", null, 1, Sonic);
		// A second run earns only grade 2, because grades 1 and 3 were already held and are not
		// given again.
		Assert.Equal(new[] { 2 }, ((List<ServerMissionIncentiveData>)Succeeds("ServerMissionPostResult", 10L, 1L, 0L, 0L, false, 3)[3]).ConvertAll(i => i.m_grade));
		ServerMissionMapData map = (ServerMissionMapData)Succeeds("ServerGetMapData", 1)[0];
		Assert.Equal(new[] { 1, 2, 0 }, map.missionList.ConvertAll(m => m.status));
		// Once grades 1, 2 and 3 have all been earned, clearGrade is 7.
		Assert.Equal(7, map.missionList[0].clearGrade);
	}

	[Fact]
	public void ALaterMissionReleasesItsCharacterAndLeadsToTheNextMap()
	{
		GameServer.User user = Login();
		// Status 2 is set on the server to open mission 3; a start with the unknown item 12345
		// fails, and so does one with character Sonic + 1.
		user.MissionProgress(3).Status = 2;
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerMissionStart", new List<int> { 12345 }, 3, Sonic));
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerMissionStart", null, 3, Sonic + 1));

		Succeeds("ServerMissionStart", null, 3, Sonic);
		object[] result = Succeeds("ServerMissionPostResult", 10L, 1L, 0L, 0L, false, 1);

		// The reply carries the released character, Sonic + 1, and next mission 4, and the player
		// moves to map 2 with Tails unlocked.
		Assert.Equal(Sonic + 1, result[1]);
		Assert.Equal(4, result[4]);
		Assert.Equal(2, ServerInterface.PlayerState.m_missionMapId);
		Assert.Equal(ServerCharacterState.CharacterStatus.Unlocked, ServerInterface.PlayerState.CharacterState(CharacterManager.Type.Tails).Status);
	}

	[Fact]
	public void AnEndedRoomHandsItsRankingRewardToTheClient()
	{
		Login();
		// A second member who posted 5000 puts the player, with 3000, in second place.
		m_world.Rooms[0].Members.Add("other", new GameServer.RoomMember { Posted = true, Score = 5000 });
		Succeeds("ServerGetHirobaData", 1, 1);
		Succeeds("ServerMultiStart", Sonic, 1);
		Succeeds("ServerPostMultiResults", 3000L, 1L, 60000L, 100L, 10L, 1L, false, 1);
		// Moving the end into the past makes the room ended, so ChkHirobaEnd hands out the reward:
		// grade 2, score 3000, 10 items.
		m_world.Rooms[0].End = 0;

		ServerMultiPlayRankingIncentive incentive = Assert.Single((List<ServerMultiPlayRankingIncentive>)Succeeds("ServerChkHirobaEnd")[0]);
		Assert.Equal(new object[] { 2, 3000, 10 }, new object[] { incentive.grade, incentive.score, incentive.numItem });
	}
}
