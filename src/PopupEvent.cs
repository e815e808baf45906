using UnityEngine;

/// <summary>
/// The event's start popup, with OK and Back. OK calls TriggerOkButton and, when set to retry,
/// raises "OnRetryActivation"; either button closes the popup.
/// </summary>
public class PopupEvent : PopupBase
{
	public System.Action TriggerOkButton;

	GameObject m_okButton;
	GameObject m_backButton;
	bool m_isRetry;

	public bool VisibleOkButton
	{
		set { m_okButton.SetActive(value); }
	}

	public bool VisibleBackButton
	{
		set { m_backButton.SetActive(value); }
	}

	protected override void Build()
	{
		m_okButton = AddButton("OK", "OnOkButton");
		m_backButton = AddButton("Back", "OnBackButton");
	}

	protected override void Clear()
	{
		TriggerOkButton = null;
	}

	/// <summary>
	/// Both buttons shown, as a start (not a retry).
	/// </summary>
	public void SetContent()
	{
		m_okButton.SetActive(true);
		m_backButton.SetActive(true);
		m_isRetry = false;
	}

	public void SetRetry(bool isRetry)
	{
		m_isRetry = isRetry;
	}

	void OnOkButton()
	{
		if (IsShown)
		{
			if (TriggerOkButton != null)
			{
				TriggerOkButton();
			}
			if (m_isRetry)
			{
				EventDispatch.GenerateEvent("OnRetryActivation");
			}
			Close();
		}
	}

	void OnBackButton()
	{
		if (IsShown)
		{
			Close();
		}
	}
}
