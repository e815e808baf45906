// Running-game stand-in: the dash meter, which is not in these sources. It holds the fever count
// and the dash meter's tutorial, which ends when the player's fever dash starts ("OnFeverStarted").
using UnityEngine;

/// <summary>
/// The meter that fills towards a fever dash.
/// </summary>
public class DashMeter : MonoBehaviour
{
	private static DashMeter s_instance;

	private bool m_isTutorial;
	private bool m_isTutorialFinished;

	/// <summary>
	/// The meter of the run; null until one wakes.
	/// </summary>
	public static DashMeter Instance
	{
		get { return s_instance; }
	}

	/// <summary>
	/// Fevers in a row.
	/// </summary>
	public int FeverCount { get; set; }

	void Awake()
	{
		s_instance = this;
		EventDispatch.RegisterInterest("OnFeverStarted", this);
	}

	/// <summary>
	/// Fills the meter and waits for the player to dash.
	/// </summary>
	public void StartDashMeterTutorial()
	{
		m_isTutorial = true;
		m_isTutorialFinished = false;
	}

	public bool IsFinishDashMeterTutorial()
	{
		return m_isTutorialFinished;
	}

	void Event_OnFeverStarted()
	{
		m_isTutorialFinished = m_isTutorial;
		m_isTutorial = false;
	}
}
