/// <summary>
/// Values the game server sends for the client's data: the version of the update list, set
/// from each reply.
/// </summary>
public static class ServerParam
{
	public static int updateListVersion = 0;
}
