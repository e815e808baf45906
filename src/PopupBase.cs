using UnityEngine;

/// <summary>
/// Base of the popups. Create puts the popup on the panel of the DialogStack dialog of its type,
/// building its view (labels and buttons) the first time, and shows the dialog. TriggerOnHidden
/// is called once the dialog has closed.
/// </summary>
public abstract class PopupBase : MonoBehaviour
{
	public System.Action TriggerOnHidden;

	GuiTrigger m_dialog;

	public static T Create<T>(DialogStack.Type type) where T : PopupBase
	{
		GuiTrigger dialog = DialogStack.GetDialogTrigger(type);
		T popup = dialog.Panel.GetComponent<T>();
		if (popup == null)
		{
			popup = dialog.Panel.AddComponent<T>();
			popup.m_dialog = dialog;
			popup.Build();
		}
		popup.TriggerOnHidden = null;
		popup.Clear();
		DialogStack.ShowDialog(type);
		return popup;
	}

	/// <summary>
	/// A button: an object with its caption label and a UIButtonMessage sending functionName to
	/// target when pressed.
	/// </summary>
	public static GameObject AddButton(GameObject parent, string caption, GameObject target, string functionName)
	{
		UILabel label = NGUITools.AddChild<UILabel>(parent);
		label.name = caption;
		label.text = caption;
		UIButtonMessage button = label.gameObject.AddComponent<UIButtonMessage>();
		button.target = target;
		button.functionName = functionName;
		return label.gameObject;
	}

	/// <summary>
	/// Makes the view on this object.
	/// </summary>
	protected abstract void Build();

	/// <summary>
	/// Back to the state of a new popup before it is shown again.
	/// </summary>
	protected abstract void Clear();

	/// <summary>
	/// The dialog is shown and not closing: only then do its buttons act.
	/// </summary>
	protected bool IsShown
	{
		get { return m_dialog.Visible; }
	}

	protected UILabel AddLabel()
	{
		return NGUITools.AddChild<UILabel>(gameObject);
	}

	protected GameObject AddButton(string caption, string functionName)
	{
		return AddButton(gameObject, caption, gameObject, functionName);
	}

	/// <summary>
	/// Closes the dialog.
	/// </summary>
	protected void Close()
	{
		m_dialog.Hide(true);
	}

	void OnDisable()
	{
		System.Action onHidden = TriggerOnHidden;
		TriggerOnHidden = null;
		if (onHidden != null)
		{
			onHidden();
		}
	}
}
