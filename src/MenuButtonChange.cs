using UnityEngine;

/// <summary>
/// A button with several faces, one shown at a time (e.g. a retry button and its place when no
/// retry is offered).
/// </summary>
public class MenuButtonChange : MonoBehaviour
{
	[SerializeField] private GameObject[] m_buttons;

	/// <summary>
	/// Shows the face at index and hides the others.
	/// </summary>
	public void UseOnly(int index)
	{
		for (int i = 0; i < m_buttons.Length; i++)
		{
			m_buttons[i].SetActive(i == index);
		}
	}
}
