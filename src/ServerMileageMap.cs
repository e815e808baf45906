/*
 * Holds a mileage map's player location, its 3x3 map and land arrays, and its event list; the goal
 * distance is read from the event list.
 */
using System.Collections.Generic;


public class ServerMileageMap
{
	public ServerMileageMap()
	{
		Location = 0;
		int mapX = 3;
		int mapY = 3;
		// Both arrays hold mapX * mapY = 9 cells, all starting at zero.
		MapData = new int[(mapX * mapY)];
		LandData = new int[(mapX * mapY)];
		EventList = new List<ServerMileageEvent>();
	}

	public int Location { get; set; }

	// マップデータ配列
	public int[] MapData { get; set; }
	// エリア区切り情報
	public int[] LandData { get; set; }
	// マップイベント情報
	public List<ServerMileageEvent> EventList { get; set; }

	public int GetStartDistance()
	{
		return (0);
	}

	public int GetGoalDistance()
	{
		int goalDistance = 0;
		if (EventList != null) {
			// Find returns the first match, so with several Goal events only the earliest counts;
			// with no Goal event, or a null list, the result stays 0.
			ServerMileageEvent goalEvent = EventList.Find (
				  (ServerMileageEvent ev) => { return (ev.EventType == ServerMileageEvent.emEventType.Goal); }
				);
			if (goalEvent != null) {
				goalDistance = goalEvent.Distance;
			}
		}
		return goalDistance;
	}
}
