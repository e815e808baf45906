using System;

public class ServerDailyChallengeData
{
    public ServerDailyChallengeData()
    {
        m_missionId = 0;
        m_missionType = 0;
        m_missionContent = 0;
        m_challengeType = 0;
        m_characterId = 0;
        // The end time starts at the current time from Belletra.Utility.GetCurrentTime, not at a zero
        // date.
        m_missionEndTime = Belletra.Utility.GetCurrentTime();
        m_challengeValue = 0;
    }

	/// <summary>
	/// Copies all seven fields; DateTime is a value type, so the target gets its own end time.
	/// </summary>
	public void CopyTo(ServerDailyChallengeData to)
	{
		to.m_missionId = this.m_missionId;
		to.m_missionType = this.m_missionType;
		to.m_missionContent = this.m_missionContent;
		to.m_challengeType = this.m_challengeType;
		to.m_characterId = this.m_characterId;
		to.m_missionEndTime = this.m_missionEndTime;
		to.m_challengeValue = this.m_challengeValue;
	}

	public int m_missionId;              //!< ミッションID
	public int m_missionType;            //!< ミッションタイプ
	public int m_missionContent;         //!< ミッションコンテンツ
	public int m_challengeType;          //!< 挑戦タイプ
	public int m_characterId;            //!< キャラクターID
	public System.DateTime m_missionEndTime; //!< 終了時間
    public int m_challengeValue;         //!< 挑戦値
}
