// Game-server stand-in: a mileage map and its missions.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// A mileage map: its id, its 3 x 3 road chips and ground, and its missions in order.
	/// </summary>
	public class MissionMap
	{
		public int Id;
		public int[] Layout = new int[9];
		public int[] Land = new int[9];
		public List<Mission> Missions = new List<Mission>();
	}
}
