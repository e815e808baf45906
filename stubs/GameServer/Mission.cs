// Game-server stand-in: a mission of a mileage map.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// A mission: its id, the rewards of each grade (stars) first reached, and the character its
	/// first clear unlocks (-1 for none).
	/// </summary>
	public class Mission
	{
		public int Id;
		public Dictionary<int, Item> Incentives = new Dictionary<int, Item>();
		public int ReleaseCharacter = -1;
	}
}
