// Game-server stand-in: a notice of the notice list.
namespace GameServer
{
	/// <summary>
	/// A notice: id, priority (lower first), text, period (Unix time) and how often it shows
	/// (0 every time, 1 once a day, 2 once).
	/// </summary>
	public class Notice
	{
		public int Id;
		public int Priority;
		public string Message;
		public long Start;
		public long End;
		public int DispType;
	}
}
