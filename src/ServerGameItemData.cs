/// <summary>
/// An item the player owns and how many.
/// </summary>
public class ServerGameItemData : ServerItemState
{
}
