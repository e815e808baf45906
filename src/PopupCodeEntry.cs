/// <summary>
/// The account takeover: the transfer code and password typed in its two inputs. OK sends them
/// ("ServerAccountTransfer"); on success it keeps that account's login id in loginId, calls
/// EntrySucceeded and closes; a refused code leaves it open. Close calls TriggerCloseButton and
/// closes.
/// </summary>
public class PopupCodeEntry : PopupBase
{
	static readonly string[] s_interests = new string[]
	{
		"ServerAccountTransfer_Succeeded",
		"ServerAccountTransfer_Failed",
	};

	public System.Action TriggerCloseButton;
	public System.Action EntrySucceeded;
	public string loginId;

	UIInput m_code;
	UIInput m_password;
	bool m_isSending;

	protected override void Build()
	{
		m_code = NGUITools.AddChild<UIInput>(gameObject);
		m_password = NGUITools.AddChild<UIInput>(gameObject);
		AddButton("OK", "OnOkButton");
		AddButton("Close", "OnCloseButton");
	}

	protected override void Clear()
	{
		TriggerCloseButton = null;
		EntrySucceeded = null;
	}

	/// <summary>
	/// Empty inputs and no login id yet.
	/// </summary>
	public void SetContent()
	{
		m_code.text = string.Empty;
		m_password.text = string.Empty;
		loginId = string.Empty;
	}

	void OnOkButton()
	{
		if (IsShown && !m_isSending && m_code.text != string.Empty)
		{
			m_isSending = true;
			EventDispatch.RegisterInterest(s_interests, this);
			EventDispatch.GenerateEvent("ServerAccountTransfer", m_code.text, m_password.text);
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

	void Event_ServerAccountTransfer_Succeeded(string accountLoginId)
	{
		EndSending();
		loginId = accountLoginId;
		if (EntrySucceeded != null)
		{
			EntrySucceeded();
		}
		Close();
	}

	void Event_ServerAccountTransfer_Failed(ServerInterface.StatusCode statusCode)
	{
		EndSending();
	}

	void EndSending()
	{
		m_isSending = false;
		EventDispatch.UnregisterInterest(s_interests, this);
	}
}
