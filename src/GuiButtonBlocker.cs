using UnityEngine;

/// <summary>
/// Guards the button on its object: while it is Blocked, or while any GuiTrigger block is on, the
/// button's UIButtonMessage components are disabled, so a press does nothing.
/// </summary>
public class GuiButtonBlocker : MonoBehaviour
{
	bool m_blocked;
	bool m_applied;

	public bool Blocked
	{
		set
		{
			m_blocked = value;
			Apply();
		}
	}

	void Update()
	{
		Apply();
	}

	void Apply()
	{
		bool blocked = m_blocked || GuiTrigger.IsButtonBlocked;
		if (blocked != m_applied)
		{
			m_applied = blocked;
			foreach (UIButtonMessage button in GetComponents<UIButtonMessage>())
			{
				button.enabled = !blocked;
			}
		}
	}
}
