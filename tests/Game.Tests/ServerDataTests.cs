using System.Collections.Generic;
using Xunit;

public class ServerDataTests
{
	static ServerMissionMapData Map(int mapId, params int[] missionIds)
	{
		ServerMissionMapData map = new ServerMissionMapData { mapId = mapId };
		foreach (int id in missionIds)
		{
			map.missionList.Add(new ServerMissionData { missionId = id, status = id % 3 });
		}
		return map;
	}

	[Fact]
	public void MissionsAreFoundByMapAndByIdInListOrder()
	{
		ServerMissionState state = new ServerMissionState();
		state.mapList.Add(Map(7, 1, 2, 3));
		state.mapList.Add(Map(4, 3, 4));

		Assert.Same(state.mapList[1], state.GetMapData(4));
		Assert.Null(state.GetMapData(5));
		Assert.Same(state.mapList[1].missionList[0], state.GetMissionData(4, 3));
		Assert.Null(state.GetMissionData(4, 1));

		int mapId;
		Assert.Same(state.mapList[0].missionList[2], state.GetMissionData(3, out mapId));
		Assert.Equal(7, mapId);
		Assert.Null(state.GetMissionData(9, out mapId));
		Assert.Equal(-1, mapId);
		Assert.Equal(4, state.GetMissionData(4).missionId);

		ServerMissionState copy = new ServerMissionState();
		copy.mapList.Add(Map(1));
		state.CopyTo(copy);
		Assert.Equal(2, copy.mapList.Count);
		Assert.Same(state.mapList[0], copy.mapList[0]);

		Assert.True(state.GetMissionData(2).IsNew);
		Assert.True(state.GetMissionData(4).IsCleard);
		Assert.Equal(2, state.mapList[0].GetGoalDistance());
		Assert.Equal(-1, Map(1).GetGoalDistance());
	}

	[Fact]
	public void MileageGoalIsTheFirstGoalEvent()
	{
		ServerMileageMap map = new ServerMileageMap();
		Assert.Equal(0, map.GetGoalDistance());
		map.EventList.Add(new ServerMileageEvent { EventType = ServerMileageEvent.emEventType.Goal, Distance = 900 });
		map.EventList.Add(new ServerMileageEvent { EventType = ServerMileageEvent.emEventType.Goal, Distance = 1200 });
		Assert.Equal(900, map.GetGoalDistance());
		Assert.Equal(ServerConstants.NumType.Number, new ServerMileageBonus().NumType);
	}

	[Fact]
	public void CopiesCarryBaseFieldsAndNestedPresents()
	{
		ServerPresentState present = new ServerPresentState { m_itemId = 120000, m_num = 3, m_additionalInfo1 = 5 };
		ServerPresentState presentCopy = new ServerPresentState();
		present.CopyTo(presentCopy);
		Assert.Equal(120000, presentCopy.m_itemId);
		Assert.Equal(3, presentCopy.m_num);
		Assert.Equal(5, presentCopy.m_additionalInfo1);

		ServerOperatorMessageEntry message = new ServerOperatorMessageEntry { m_title = "t" };
		message.m_presentState.m_itemId = 910000;
		ServerOperatorMessageEntry messageCopy = new ServerOperatorMessageEntry();
		ServerPresentState kept = messageCopy.m_presentState;
		message.CopyTo(messageCopy);
		Assert.Same(kept, messageCopy.m_presentState);
		Assert.Equal(910000, kept.m_itemId);

		ServerItemState reward = new ServerItemState { m_itemId = 1, m_num = 2 };
		ServerHirobaData room = new ServerHirobaData { hirobaId = 3, incentiveData = reward, incentiveFlg = 1 };
		ServerHirobaData roomCopy = new ServerHirobaData();
		room.CopyTo(roomCopy);
		Assert.Same(reward, roomCopy.incentiveData);
		Assert.True(roomCopy.IsGetIncentive);
		Assert.False(roomCopy.IsGetIncentiveRanking);

		Assert.True(new ServerMultiPlayRankingIncentive { dailyFlg = 1 }.IsDailyHiroba);
	}
}
