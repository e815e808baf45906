// Game-server stand-in: a campaign sent at login.
namespace GameServer
{
	/// <summary>
	/// A campaign: its type (the client's Constants.Campaign.emType), the character it is for,
	/// its value and its period (Unix time).
	/// </summary>
	public class Campaign
	{
		public int Type;
		public int Id;
		public double Content;
		public long Begin;
		public long End;
	}
}
