/// <summary>
/// A message, with a title when one is given, and an OK button. OK first asks
/// PreTriggerOkButton (false keeps the popup open), then closes the popup, unless it was set to
/// stay open and leave the closing to PreTriggerOkButton.
/// </summary>
public class PopupMessage : PopupBase
{
	public System.Func<bool> PreTriggerOkButton;

	UILabel m_title;
	UILabel m_message;
	bool m_isKeepOpen;

	protected override void Build()
	{
		m_title = AddLabel();
		m_message = AddLabel();
		AddButton("OK", "OnOkButton");
	}

	protected override void Clear()
	{
		PreTriggerOkButton = null;
		m_isKeepOpen = false;
		m_title.text = string.Empty;
	}

	public void SetOkContent(string message)
	{
		m_message.text = message;
	}

	public void SetOkContent(string message, string title)
	{
		m_message.text = message;
		m_title.text = title;
	}

	public void SetOkContent(string message, bool isKeepOpen)
	{
		m_message.text = message;
		m_isKeepOpen = isKeepOpen;
	}

	void OnOkButton()
	{
		if (!IsShown || (PreTriggerOkButton != null && !PreTriggerOkButton()))
		{
			return;
		}
		if (!m_isKeepOpen)
		{
			Close();
		}
	}
}
