using UnityEngine;

/// <summary>
/// A mission: its number, text, stars cleared and best score, with OK and a Back or Close button.
/// OK calls TriggerOkButton and, when set to retry, raises "OnRetryActivation"; Back calls
/// TriggerCloseButton. Either closes the popup.
/// </summary>
public class PopupMission : PopupBase
{
	public enum emBackButtonFace
	{
		CLOSE,
		BACK,
	}

	public System.Action TriggerOkButton;
	public System.Action TriggerCloseButton;

	UILabel m_number;
	UILabel m_text;
	UILabel m_stars;
	UILabel m_bestScore;
	UILabel m_backCaption;
	bool m_isRetry;

	protected override void Build()
	{
		m_number = AddLabel();
		m_text = AddLabel();
		m_stars = AddLabel();
		m_bestScore = AddLabel();
		AddButton("OK", "OnOkButton");
		m_backCaption = AddButton("Close", "OnBackButton").GetComponent<UILabel>();
	}

	protected override void Clear()
	{
		TriggerOkButton = null;
		TriggerCloseButton = null;
		m_isRetry = false;
		SetBackButtonFace(emBackButtonFace.CLOSE);
	}

	/// <summary>
	/// clearGrade holds one bit a star; the count of stars shows.
	/// </summary>
	public void SetContent(int missionNo, string text, int clearGrade, int bestScore)
	{
		int stars = 0;
		for (int bits = clearGrade; bits != 0; bits >>= 1)
		{
			stars += bits & 1;
		}
		m_number.text = missionNo.ToString();
		m_text.text = text;
		m_stars.text = stars.ToString();
		m_bestScore.text = LanguageUtils.FormatNumber(bestScore);
	}

	public void SetBackButtonFace(emBackButtonFace face)
	{
		m_backCaption.text = (face == emBackButtonFace.BACK) ? "Back" : "Close";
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
			if (TriggerCloseButton != null)
			{
				TriggerCloseButton();
			}
			Close();
		}
	}
}
