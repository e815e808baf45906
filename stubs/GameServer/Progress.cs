// Game-server stand-in: a player's progress in one mission.
namespace GameServer
{
	/// <summary>
	/// A mission as one player has it: status (0 locked, 1 cleared, 2 new), the stars got (bit
	/// flags, as the client posts them) and best score.
	/// </summary>
	public class Progress
	{
		public int Status;
		public int ClearGrade;
		public long BestScore;
	}
}
