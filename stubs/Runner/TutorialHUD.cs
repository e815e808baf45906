// Running-game stand-in: the HUD of the in-run tutorial, which is not in these sources. It shows
// its popup for a trigger, with the player's controller, and closes it.
using UnityEngine;

/// <summary>
/// The in-run tutorial's HUD: one popup.
/// </summary>
public class TutorialHUD : MonoBehaviour
{
	[SerializeField]
	private GameTutorialPopup m_popup;
	[SerializeField]
	private SonicController m_controller;

	/// <summary>
	/// Shows the popup with the trigger's text, time and control limit.
	/// </summary>
	public void CallPopup(GameTutorialPopupTrigger trigger)
	{
		m_popup.SetController(m_controller);
		m_popup.gameObject.SetActive(true);
		m_popup.SetParam(trigger);
	}

	public void ClosePopup()
	{
		m_popup.Close();
	}
}
