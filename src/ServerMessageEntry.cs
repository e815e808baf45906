/// <summary>
/// A message from another player in the message box; the callers only count them.
/// </summary>
public class ServerMessageEntry
{
}
