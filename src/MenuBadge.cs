using UnityEngine;

/// <summary>
/// A badge on a menu button, such as an unread count: its widgets show while it is enabled, and
/// its label holds the text.
/// </summary>
public class MenuBadge : MonoBehaviour
{
	public void SetText(string text)
	{
		foreach (UILabel label in GetComponentsInChildren<UILabel>(true))
		{
			label.text = text;
		}
	}

	void OnEnable()
	{
		ShowWidgets(true);
	}

	void OnDisable()
	{
		ShowWidgets(false);
	}

	protected void ShowWidgets(bool isShown)
	{
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
		{
			widget.enabled = isShown;
		}
	}
}
