using UnityEngine;

/// <summary>
/// The parts of the communication-error dialog that CommunicationErrorWatcher fills: the notice
/// (message, OK, Home and Reload buttons) and the waiting mark, on the panel of a GuiTrigger.
/// When added without parts it makes them on its object. A button runs the trigger the watcher
/// set for it, while the dialog is shown.
/// </summary>
public class ErrorDialogProperties : MonoBehaviour
{
	public GuiTrigger guiTrigger;
	public GameObject noticeObject;
	public GameObject waitingObject;
	public UILabel messageLabel;
	public GameObject okButton;
	public GameObject homeButton;
	public GameObject reloadButton;

	public System.Action okBtnTrigger;
	public System.Action homeBtnTrigger;
	public System.Action reloadBtnTrigger;

	void Awake()
	{
		if (guiTrigger != null)
		{
			return;
		}
		guiTrigger = gameObject.AddComponent<GuiTrigger>();
		noticeObject = NGUITools.AddChild(guiTrigger.Panel);
		noticeObject.name = "Notice";
		messageLabel = NGUITools.AddChild<UILabel>(noticeObject);
		okButton = PopupBase.AddButton(noticeObject, "OK", gameObject, "Trigger_OkButton");
		homeButton = PopupBase.AddButton(noticeObject, "Home", gameObject, "Trigger_HomeButton");
		reloadButton = PopupBase.AddButton(noticeObject, "Reload", gameObject, "Trigger_ReloadButton");
		waitingObject = NGUITools.AddChild<GuiThrobber>(guiTrigger.Panel).gameObject;
	}

	void Trigger_OkButton()
	{
		Press(okBtnTrigger);
	}

	void Trigger_HomeButton()
	{
		Press(homeBtnTrigger);
	}

	void Trigger_ReloadButton()
	{
		Press(reloadBtnTrigger);
	}

	void Press(System.Action trigger)
	{
		if (guiTrigger.Visible && !guiTrigger.Transition && trigger != null)
		{
			trigger();
		}
	}
}
