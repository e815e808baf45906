/// <summary>
/// A campaign: its type, the character it is for (CharacterUpgradeCost), its value and its period
/// in server time.
/// </summary>
public class ServerCampaignData
{
	public Belletra.Constants.Campaign.emType m_type;
	public int m_id;
	public float fContent;
	public long m_beginDate;
	public long m_endDate;

	public bool InSession()
	{
		return Belletra.Utility.IsServerTimeWithinPeriod(m_beginDate, m_endDate);
	}
}
