/*
 * Tests the client-side mission and mileage data classes directly, with no server involved. The
 * Map helper builds maps whose mission statuses follow from their ids. The first test uses one
 * state holding two maps to check lookups by map and id, the out map id, CopyTo, the status flags
 * and the goal distance. The second checks which goal event a mileage map reports.
 */
using System.Collections.Generic;
using Xunit;

public class ServerDataTests
{
	/// <summary>
	/// Each mission gets status id % 3, so ids 1, 2, 3 and 4 carry statuses 1, 2, 0 and 1; the
	/// IsNew, IsCleard and goal distance asserts below rely on this.
	/// </summary>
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
		// Mission 3 sits in both maps, and asking with map 4 must return map 4's entry, not map
		// 7's.
		Assert.Same(state.mapList[1].missionList[0], state.GetMissionData(4, 3));
		Assert.Null(state.GetMissionData(4, 1));

		int mapId;
		// Without a map id the search walks the maps in list order, so mission 3 comes from map 7,
		// the first map, and 7 comes back through the out parameter.
		Assert.Same(state.mapList[0].missionList[2], state.GetMissionData(3, out mapId));
		Assert.Equal(7, mapId);
		Assert.Null(state.GetMissionData(9, out mapId));
		Assert.Equal(-1, mapId);
		Assert.Equal(4, state.GetMissionData(4).missionId);

		ServerMissionState copy = new ServerMissionState();
		copy.mapList.Add(Map(1));
		// The copy's own map 1 is dropped: afterwards it holds only state's two maps, and they are
		// the same objects, not copies.
		state.CopyTo(copy);
		Assert.Equal(2, copy.mapList.Count);
		Assert.Same(state.mapList[0], copy.mapList[0]);

		Assert.True(state.GetMissionData(2).IsNew);
		Assert.True(state.GetMissionData(4).IsCleard);
		// Map 7's missions have statuses 1, 2 and 0 and report 2; a map with no missions reports
		// -1.
		Assert.Equal(2, state.mapList[0].GetGoalDistance());
		Assert.Equal(-1, Map(1).GetGoalDistance());
	}

	[Fact]
	public void MileageGoalIsTheFirstGoalEvent()
	{
		ServerMileageMap map = new ServerMileageMap();
		// Both events are goals, and the first one added (900) wins over the later 1200.
		map.EventList.Add(new ServerMileageEvent { EventType = ServerMileageEvent.emEventType.Goal, Distance = 900 });
		map.EventList.Add(new ServerMileageEvent { EventType = ServerMileageEvent.emEventType.Goal, Distance = 1200 });
		Assert.Equal(900, map.GetGoalDistance());
	}
}
