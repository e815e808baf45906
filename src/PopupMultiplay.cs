using UnityEngine;

/// <summary>
/// A multiplay room: its name, with OK and a Back or Close button. OK, when set to retry, raises
/// "OnRetryActivation"; either button closes the popup.
/// </summary>
public class PopupMultiplay : PopupBase
{
	public enum emBackButtonFace
	{
		CLOSE,
		BACK,
	}

	UILabel m_name;
	UILabel m_backCaption;
	bool m_isRetry;

	protected override void Build()
	{
		m_name = AddLabel();
		AddButton("OK", "OnOkButton");
		m_backCaption = AddButton("Close", "OnBackButton").GetComponent<UILabel>();
	}

	protected override void Clear()
	{
		m_isRetry = false;
		SetBackButtonFace(emBackButtonFace.CLOSE);
	}

	public void SetContent(ServerHirobaData hirobaData)
	{
		m_name.text = hirobaData.name;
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
