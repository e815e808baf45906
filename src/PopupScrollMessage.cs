/// <summary>
/// A long message to scroll through, closed with OK.
/// </summary>
public class PopupScrollMessage : PopupBase
{
	UILabel m_message;

	protected override void Build()
	{
		m_message = AddLabel();
		AddButton("OK", "OnOkButton");
	}

	protected override void Clear()
	{
		m_message.text = string.Empty;
	}

	public void SetMessageContent(string message)
	{
		m_message.text = message;
	}

	void OnOkButton()
	{
		if (IsShown)
		{
			Close();
		}
	}
}
