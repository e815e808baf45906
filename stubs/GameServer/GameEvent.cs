// Game-server stand-in: an event, its players' points and its title rewards.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// An event over a period (Unix time). Its type says what a run counts: 1/2 score, 3/4
	/// distance, 5/6 enemies, 7/8 time, 9/10 rings, 11/12 pearls; odd keeps the best run, even
	/// adds the runs up. Reaching the points of a title reward gives the title.
	/// </summary>
	public class GameEvent
	{
		public int Id;
		public int Type;
		public long Start;
		public long End;
		public Dictionary<string, int> Points = new Dictionary<string, int>();
		public Dictionary<int, int> TitleRewards = new Dictionary<int, int>();

		/// <summary>
		/// The user ids by points, best first (equal points by user id).
		/// </summary>
		public List<string> Ranking()
		{
			return Points.OrderByDescending(p => p.Value).ThenBy(p => p.Key, System.StringComparer.Ordinal).Select(p => p.Key).ToList();
		}
	}
}
