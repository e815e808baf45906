using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dialogs shown over the menu: one per Type, children of this object named after it, each a
/// GuiTrigger with its content on its panel (made on first use when the scene lacks it). The
/// dialogs shown are kept in order, so the last one can be hidden. Its Camera draws them.
/// </summary>
public class DialogStack : MonoBehaviour
{
	public enum Type
	{
		RankingPopup,
		MessagePopup,
		RewardPopup,
		Mission,
		Event,
		Multiplay,
		ScrollMessagePopup,
		Agreement,
		TakeOver,
		NameEntry,
		CodeEntry,
		ServerInfo,
	}

	static DialogStack s_instance = null;

	List<GuiTrigger> m_shown = new List<GuiTrigger>();
	Camera m_camera;

	void Awake()
	{
		s_instance = this;
		m_camera = GetComponent<Camera>();
		if (m_camera == null)
		{
			m_camera = gameObject.AddComponent<Camera>();
		}
	}

	public static GuiTrigger GetDialogTrigger(Type type)
	{
		Transform root = s_instance.transform;
		for (int i = 0; i < root.childCount; i++)
		{
			if (root.GetChild(i).name == type.ToString())
			{
				return root.GetChild(i).GetComponent<GuiTrigger>();
			}
		}
		GuiTrigger dialog = NGUITools.AddChild<GuiTrigger>(s_instance.gameObject);
		dialog.name = type.ToString();
		return dialog;
	}

	/// <summary>
	/// Shows the dialog of that type over the others.
	/// </summary>
	public static void ShowDialog(Type type)
	{
		GuiTrigger dialog = GetDialogTrigger(type);
		s_instance.m_shown.Remove(dialog);
		s_instance.m_shown.Add(dialog);
		dialog.Show(true);
	}

	/// <summary>
	/// Hides the dialog shown last that is still shown.
	/// </summary>
	public static void HideDialog()
	{
		List<GuiTrigger> shown = s_instance.m_shown;
		shown.RemoveAll(dialog => dialog == null || !dialog.Visible);
		if (shown.Count > 0)
		{
			GuiTrigger top = shown[shown.Count - 1];
			shown.RemoveAt(shown.Count - 1);
			top.Hide(true);
		}
	}

	public static void HideAllDialogs()
	{
		Transform root = s_instance.transform;
		for (int i = 0; i < root.childCount; i++)
		{
			GuiTrigger dialog = root.GetChild(i).GetComponent<GuiTrigger>();
			if (dialog != null)
			{
				dialog.Hide(true);
			}
		}
		s_instance.m_shown.Clear();
	}

	public static Camera GetCamera()
	{
		return s_instance.m_camera;
	}
}
