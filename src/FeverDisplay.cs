/*
 * Shows its child and plays its tween when fever starts. It hides the child when the dash
 * finishes, stops or empties its meter, and when the game finishes or is suspended.
 */
using UnityEngine;

public class FeverDisplay : MonoBehaviour
{


	[SerializeField] private GameObject m_child;
	[SerializeField] private UITweener  m_tweener;

	void Start()
	{
		EventDispatch.RegisterInterest( "OnFeverStarted", this );
		EventDispatch.RegisterInterest( "OnDashFinished", this );
		EventDispatch.RegisterInterest( "OnGameFinished", this );
		EventDispatch.RegisterInterest( "OnGameSuspended", this );
        EventDispatch.RegisterInterest("OnDashMeterEmpty", this);
        EventDispatch.RegisterInterest("OnDashStop", this);
	}


	void Update()
	{
	}

    void Event_OnGameFinished()
    {
        m_child.SetActive(false);
    }

    void Event_OnGameSuspended()
    {
        m_child.SetActive(false);
    }

    void Event_OnDashMeterEmpty()
    {
        m_child.SetActive(false);
    }

    void Event_OnDashStop()
    {
        m_child.SetActive(false);
    }


	void Event_OnFeverStarted()
	{
		m_child.SetActive( true );
		// Plays the tween forward on each fever start.
		m_tweener.Play(true);
	}
	
	void Event_OnDashFinished()
	{
		m_child.SetActive( false );
	}
}
