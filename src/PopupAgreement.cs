/// <summary>
/// The terms of use: Agree or Disagree, told to TriggerAgreementButton before the popup closes.
/// </summary>
public class PopupAgreement : PopupBase
{
	public System.Action<bool> TriggerAgreementButton;

	protected override void Build()
	{
		AddButton("Agree", "OnAgreeButton");
		AddButton("Disagree", "OnDisagreeButton");
	}

	protected override void Clear()
	{
		TriggerAgreementButton = null;
	}

	void OnAgreeButton()
	{
		Answer(true);
	}

	void OnDisagreeButton()
	{
		Answer(false);
	}

	void Answer(bool isAgree)
	{
		if (!IsShown)
		{
			return;
		}
		if (TriggerAgreementButton != null)
		{
			TriggerAgreementButton(isAgree);
		}
		Close();
	}
}
