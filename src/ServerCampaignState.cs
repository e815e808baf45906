using System.Collections.Generic;
using Belletra;

/// <summary>
/// The campaigns sent at login; a campaign of the same type and id replaces the one held.
/// </summary>
public class ServerCampaignState
{
	private List<ServerCampaignData> m_campaigns = new List<ServerCampaignData>();

	public void RegistCampaign(ServerCampaignData data)
	{
		m_campaigns.RemoveAll((ServerCampaignData c) => c.m_type == data.m_type && c.m_id == data.m_id);
		m_campaigns.Add(data);
	}

	/// <summary>
	/// The first campaign of the type whose period holds the server's time, or null.
	/// </summary>
	public ServerCampaignData GetCampaignInSession(Constants.Campaign.emType type)
	{
		return m_campaigns.Find((ServerCampaignData c) => c.m_type == type && c.InSession());
	}

	public bool InSession(Constants.Campaign.emType type)
	{
		return GetCampaignInSession(type) != null;
	}

	public bool InSession(Constants.Campaign.emType type, int charaId)
	{
		return m_campaigns.Exists((ServerCampaignData c) => c.m_type == type && c.m_id == charaId && c.InSession());
	}
}
