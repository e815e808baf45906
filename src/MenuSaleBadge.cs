using UnityEngine;
using static Belletra.Constants;

public class MenuSaleBadge : MenuBadge
{
	[SerializeField]
	private Campaign.emType m_campaignId;
	
	[SerializeField]
	private int m_charaId;

	void Update()
	{
		// Until campaign state exists the badge keeps its widgets as they are; it stays enabled, so
		// it checks again each frame.
		if( ServerInterface.CampaignState != null )
		{
			// Only this campaign type is checked per character.
			if( m_campaignId == Campaign.emType.CharacterUpgradeCost )
			{
				ShowWidgets( ServerInterface.CampaignState.InSession( this.m_campaignId, this.m_charaId ) );
			}
			else
			{
				ShowWidgets( ServerInterface.CampaignState.InSession( this.m_campaignId ) );
			}
		}
	}
}
