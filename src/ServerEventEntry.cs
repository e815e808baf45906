/// <summary>
/// A row of the event ranking: the user and the rank.
/// </summary>
public class ServerEventEntry
{
	public string userId;
	public int order;
}
