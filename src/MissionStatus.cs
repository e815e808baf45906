/// <summary>
/// Values of ServerMissionData.status.
/// </summary>
public static class MissionStatus
{
	public const int CLEAR = 1;
}
