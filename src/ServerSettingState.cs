/// <summary>
/// Settings sent at login, and last week's ranking until the map has shown it.
/// </summary>
public class ServerSettingState
{
	public long m_energyRefreshTime;
	public ServerItemState m_invitBaseIncentive;
	/// <summary>
	/// Set at login when last week's ranking waits to be fetched.
	/// </summary>
	public bool m_isBeforeRank;
	public int m_beforeRank;
	public int m_beforeScore;

	public bool CheckBeforeRank()
	{
		return m_isBeforeRank;
	}

	/// <summary>
	/// Forgets last week's ranking once it has been shown.
	/// </summary>
	public void ClearBeforeRank()
	{
		m_isBeforeRank = false;
		m_beforeRank = 0;
		m_beforeScore = 0;
	}
}
