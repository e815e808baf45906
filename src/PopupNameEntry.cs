/// <summary>
/// The nickname entry. OK sends the typed name to the server ("ServerSetNickname"); on success it
/// calls EntrySucceeded and closes, on failure it stays open. Close calls TriggerCloseButton and
/// closes.
/// </summary>
public class PopupNameEntry : PopupBase
{
	static readonly string[] s_interests = new string[]
	{
		"ServerSetNickname_Succeeded",
		"ServerSetNickname_Failed",
	};

	public System.Action TriggerCloseButton;
	public System.Action EntrySucceeded;

	UIInput m_name;
	bool m_isSending;

	protected override void Build()
	{
		m_name = NGUITools.AddChild<UIInput>(gameObject);
		AddButton("OK", "OnOkButton");
		AddButton("Close", "OnCloseButton");
	}

	protected override void Clear()
	{
		TriggerCloseButton = null;
		EntrySucceeded = null;
		m_name.text = string.Empty;
	}

	public void SetContent(string nickname)
	{
		m_name.text = nickname ?? string.Empty;
	}

	void OnOkButton()
	{
		if (IsShown && !m_isSending && m_name.text != string.Empty)
		{
			m_isSending = true;
			EventDispatch.RegisterInterest(s_interests, this);
			EventDispatch.GenerateEvent("ServerSetNickname", m_name.text);
		}
	}

	void OnCloseButton()
	{
		if (IsShown && !m_isSending)
		{
			if (TriggerCloseButton != null)
			{
				TriggerCloseButton();
			}
			Close();
		}
	}

	void Event_ServerSetNickname_Succeeded()
	{
		EndSending();
		if (EntrySucceeded != null)
		{
			EntrySucceeded();
		}
		Close();
	}

	void Event_ServerSetNickname_Failed(ServerInterface.StatusCode statusCode)
	{
		EndSending();
	}

	void EndSending()
	{
		m_isSending = false;
		EventDispatch.UnregisterInterest(s_interests, this);
	}
}
