using UnityEngine;

/// <summary>
/// A row of the ranking list: a player's rank and user id, marked when it is the player's own,
/// or a "more" row that loads the ranks above or below the list.
/// </summary>
public class MenuEntryInfo : MonoBehaviour
{
	[SerializeField] GameObject m_entryObj;
	[SerializeField] UILabel m_rankLabel;
	[SerializeField] UILabel m_nameLabel;
	[SerializeField] UISprite m_myselfImage;
	[SerializeField] LeaderboardListItemProperties m_more;

	public void Init(bool isMyself, ServerEventEntry entry)
	{
		m_entryObj.SetActive(true);
		m_more.gameObject.SetActive(false);
		m_rankLabel.text = entry.order.ToString();
		m_nameLabel.text = entry.userId;
		m_myselfImage.enabled = isMyself;
	}

	/// <summary>
	/// Makes this a "more" row, for the ranks above the list when upper is set, else below.
	/// </summary>
	public void SetupMore(bool upper)
	{
		m_entryObj.SetActive(false);
		m_more.gameObject.SetActive(true);
		m_more.UpperAndLower = upper;
		m_more.MoreLabel.enabled = true;
		m_more.ThrobberObj.SetActive(false);
	}
}
