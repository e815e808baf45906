using UnityEngine;

/// <summary>
/// The content of the ServerInfo dialog: what the player is waiting for, shown by a throbber it
/// makes. Display shows the dialog with that content.
/// </summary>
public class DialogContent_ServerInfo : MonoBehaviour
{
	public enum Type
	{
		WaitingForServer,
	}

	GuiThrobber m_throbber;

	public static void Display(Type type)
	{
		GuiTrigger dialog = DialogStack.GetDialogTrigger(DialogStack.Type.ServerInfo);
		DialogContent_ServerInfo content = dialog.Panel.GetComponent<DialogContent_ServerInfo>();
		if (content == null)
		{
			content = dialog.Panel.AddComponent<DialogContent_ServerInfo>();
			content.m_throbber = NGUITools.AddChild<GuiThrobber>(dialog.Panel);
		}
		content.m_throbber.SetActive(type == Type.WaitingForServer);
		DialogStack.ShowDialog(DialogStack.Type.ServerInfo);
	}
}
