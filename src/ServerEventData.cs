/// <summary>
/// The running event: its type (what a run counts, best or total) and the player's points.
/// </summary>
public class ServerEventData
{
	public int type { get; set; }

	public int point { get; set; }
}
