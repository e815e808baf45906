using UnityEngine;

/// <summary>
/// Base of a menu page: the GuiTrigger that shows and hides the page (on its object or the
/// nearest parent holding one), and the move to another page.
/// </summary>
public abstract class MenuBase<T> : MonoBehaviour where T : MonoBehaviour
{
	GuiTrigger m_guiTrigger;

	/// <summary>
	/// The trigger of this page.
	/// </summary>
	protected GuiTrigger GuiTrigger
	{
		get
		{
			for (Transform t = transform; m_guiTrigger == null && t != null; t = t.parent)
			{
				m_guiTrigger = t.GetComponent<GuiTrigger>();
			}
			return m_guiTrigger;
		}
	}

	/// <summary>
	/// Button target: moves to the MenuStack page named as the pressed button.
	/// </summary>
	protected void Trigger_LoadAndMoveToPage(GameObject callerObject)
	{
		MenuStack.Instance.MoveToPage(callerObject.name);
	}
}
