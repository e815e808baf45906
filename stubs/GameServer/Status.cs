// Game-server stand-in: the statuses of a reply, numbered as the client's ServerInterface.StatusCode.
namespace GameServer
{
	/// <summary>
	/// The status a reply carries.
	/// </summary>
	public enum Status
	{
		Ok = 0,
		OtherError = 1,
		VersionForApplication = 2,
		FailedTakeoverAccount = 3,
		GetHirobaDataFailed = 4,
		AlreadyHirobaEnd = 5,
		Maintenance = 6,
		NeededVersionUpdate = 7,
		MultipleLogin = 8,
		NeededLogin = 9,
		WaitingReset = 10,
		RequestReset = 11,
		ServiceStop = 12,
	}
}
