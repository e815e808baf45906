using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides one page or dialog: its panel, the first child of this object. Show activates
/// the panel and, with the transition, plays the opening transition; Hide plays the closing one,
/// then deactivates the panel. This object stays active, so its other components run while the
/// panel is hidden. Listeners of "OnGuiTransition" hear true when a transition starts and false
/// when it ends. The static blocks stop the buttons that a GuiButtonBlocker guards.
/// </summary>
public class GuiTrigger : MonoBehaviour
{
	public enum eButtonBlockMode
	{
		NoTouch,
		Error,
		Login,
	}

	/// <summary>
	/// Seconds of one opening or closing transition, in unscaled time.
	/// </summary>
	const float TRANSITION_SECONDS = 0.25f;

	static List<eButtonBlockMode> s_blockModes = new List<eButtonBlockMode>();
	static bool s_blockedAdditional;

	GameObject m_panel;
	bool m_visible;
	float m_transitionLeft;

	/// <summary>
	/// Shown, or being shown.
	/// </summary>
	public bool Visible
	{
		get { return Panel.activeSelf && m_visible; }
	}

	/// <summary>
	/// An opening or closing transition is playing.
	/// </summary>
	public bool Transition
	{
		get { return m_transitionLeft > 0f; }
	}

	/// <summary>
	/// Hidden, with no transition playing.
	/// </summary>
	public bool Idling
	{
		get { return !Visible && !Transition; }
	}

	/// <summary>
	/// The object shown and hidden: the first child, made (hidden) when there is none.
	/// </summary>
	public GameObject Panel
	{
		get
		{
			if (m_panel == null)
			{
				if (transform.childCount > 0)
				{
					m_panel = transform.GetChild(0).gameObject;
					m_visible = m_panel.activeSelf;
				}
				else
				{
					m_panel = NGUITools.AddChild(gameObject);
					m_panel.name = "Panel";
					m_panel.SetActive(false);
				}
			}
			return m_panel;
		}
	}

	/// <summary>
	/// Any block is on: a mode's or the additional one.
	/// </summary>
	public static bool IsButtonBlocked
	{
		get { return s_blockModes.Count > 0 || s_blockedAdditional; }
	}

	public static void ButtonBlockOn(eButtonBlockMode mode)
	{
		if (!s_blockModes.Contains(mode))
		{
			s_blockModes.Add(mode);
		}
	}

	public static void ButtonBlockOff(eButtonBlockMode mode)
	{
		s_blockModes.Remove(mode);
	}

	/// <summary>
	/// A block beside the modes', which a window holds while its own flow runs.
	/// </summary>
	public static void ButtonsBlockedAdditional(bool isBlocked)
	{
		s_blockedAdditional = isBlocked;
	}

	public void Show()
	{
		Show(true);
	}

	/// <summary>
	/// Shows the panel, with the opening transition when isTransition is set. Showing what is
	/// shown does nothing; showing what is closing turns it back.
	/// </summary>
	public void Show(bool isTransition)
	{
		GameObject panel = Panel;
		if (m_visible)
		{
			return;
		}
		m_visible = true;
		panel.SetActive(true);
		BeginTransition(isTransition);
	}

	public void Hide()
	{
		Hide(true);
	}

	/// <summary>
	/// Hides the panel, after the closing transition when isTransition is set.
	/// </summary>
	public void Hide(bool isTransition)
	{
		GameObject panel = Panel;
		if (!m_visible)
		{
			return;
		}
		m_visible = false;
		BeginTransition(isTransition);
		if (!isTransition)
		{
			panel.SetActive(false);
		}
	}

	void BeginTransition(bool isTransition)
	{
		bool wasMoving = Transition;
		m_transitionLeft = isTransition ? TRANSITION_SECONDS : 0f;
		if (isTransition && !wasMoving)
		{
			EventDispatch.GenerateEvent("OnGuiTransition", true);
		}
		else if (!isTransition && wasMoving)
		{
			EventDispatch.GenerateEvent("OnGuiTransition", false);
		}
	}

	void Update()
	{
		if (!Transition)
		{
			return;
		}
		m_transitionLeft -= IndependantTimeDelta.Delta;
		if (!Transition)
		{
			m_transitionLeft = 0f;
			if (!m_visible)
			{
				Panel.SetActive(false);
			}
			EventDispatch.GenerateEvent("OnGuiTransition", false);
		}
	}
}
