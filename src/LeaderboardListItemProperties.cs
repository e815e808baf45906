using UnityEngine;

/// <summary>
/// The "more" part of a ranking row: its label, the throbber shown while the next page loads,
/// and which way it pages (true: the ranks above the list). Pressing it asks the ranking page
/// (target) for that page.
/// </summary>
public class LeaderboardListItemProperties : MonoBehaviour
{
	[SerializeField] UILabel m_moreLabel;
	[SerializeField] GameObject m_throbberObj;
	[SerializeField] GameObject m_target;

	public UILabel MoreLabel
	{
		get { return m_moreLabel; }
	}

	public GameObject ThrobberObj
	{
		get { return m_throbberObj; }
	}

	public bool UpperAndLower { get; set; }

	void OnClick()
	{
		m_target.SendMessage("Trigger_OnMoreLoadListItemAction", this);
	}
}
