// Game-server stand-in: a message from the operator to every player.
namespace GameServer
{
	/// <summary>
	/// An operator message with its present, shown until it expires (Unix time).
	/// </summary>
	public class OperatorMessage
	{
		public int Id;
		public string Title;
		public string Content;
		public long ExpireTime;
		public Item Present;
	}
}
