/// <summary>
/// The player's part in the running event, as the event requests last returned it.
/// </summary>
public class ServerEventState
{
	public ServerEventData eventData = new ServerEventData();
}
