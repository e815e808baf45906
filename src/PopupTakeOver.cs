/// <summary>
/// The first play's choice: take over an existing account (TriggerTakeOverButton) or start a new
/// one. Either button closes the popup.
/// </summary>
public class PopupTakeOver : PopupBase
{
	public System.Action TriggerTakeOverButton;

	protected override void Build()
	{
		AddButton("Take Over", "OnTakeOverButton");
		AddButton("New Game", "OnNewButton");
	}

	protected override void Clear()
	{
		TriggerTakeOverButton = null;
	}

	void OnTakeOverButton()
	{
		if (IsShown && TriggerTakeOverButton != null)
		{
			TriggerTakeOverButton();
		}
		OnNewButton();
	}

	void OnNewButton()
	{
		if (IsShown)
		{
			Close();
		}
	}
}
