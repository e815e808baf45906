// Game-server stand-in: a player in a room.
namespace GameServer
{
	/// <summary>
	/// A player who joined a room: the best score posted, and which rewards were taken.
	/// </summary>
	public class RoomMember
	{
		public bool Posted;
		public long Score;
		public bool IncentiveTaken;
		public bool RankingTaken;
	}
}
