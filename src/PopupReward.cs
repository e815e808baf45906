/*
 * Create builds the labels and buttons once, and Clear runs before every showing, so a caller must
 * set the title, texts, count and triggers again each time. Both buttons go through Press.
 */
using UnityEngine;

/// <summary>
/// A reward: title, text and count, with OK and Back (shown unless VisibleBackButton is cleared).
/// Each button calls its trigger, then closes the popup.
/// </summary>
public class PopupReward : PopupBase
{
	public System.Action TriggerOkButton;
	public System.Action TriggerCloseButton;

	UILabel m_title;
	UILabel m_text;
	UILabel m_count;
	GameObject m_backButton;

	public bool VisibleBackButton
	{
		set { m_backButton.SetActive(value); }
	}

	protected override void Build()
	{
		m_title = AddLabel();
		m_text = AddLabel();
		m_count = AddLabel();
		AddButton("OK", "OnOkButton");
		m_backButton = AddButton("Back", "OnBackButton");
	}

	protected override void Clear()
	{
		TriggerOkButton = null;
		TriggerCloseButton = null;
		// Back is shown again here because a cleared VisibleBackButton would otherwise carry over
		// to the next showing.
		m_backButton.SetActive(true);
		m_title.text = string.Empty;
		m_text.text = string.Empty;
		m_count.text = string.Empty;
	}

	public void SetContent(int itemId, string text)
	{
		m_text.text = text;
	}

	public void SetContent(int itemId, string text, int num)
	{
		SetContent(itemId, text);
		m_count.text = LanguageUtils.FormatNumber(num);
	}

	public void SetTitle(string title)
	{
		m_title.text = title;
	}

	public void SetText(string text)
	{
		m_text.text = text;
	}

	void OnOkButton()
	{
		Press(TriggerOkButton);
	}

	void OnBackButton()
	{
		Press(TriggerCloseButton);
	}

	void Press(System.Action trigger)
	{
		// A press while the dialog is hidden or closing does nothing, so a second tap cannot run
		// the trigger again.
		if (IsShown)
		{
			if (trigger != null)
			{
				trigger();
			}
			Close();
		}
	}
}
