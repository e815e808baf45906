/*
 * Replaces the base Trigger so the popup has no timeout and a dash-meter tutorial follows: after
 * m_arrowWait seconds it sends OnClick and starts that tutorial, then polls until it finishes,
 * closes the popup and calls Dive on the tracker.
 */
using UnityEngine;

public class GameTutorialPopupTriggerDashButton : GameTutorialPopupTrigger
{
    [SerializeField]
    private float       m_arrowWait;
    
    private float       m_arrowWaitCount;
    private TutorialHUD m_hud;
    private bool        m_isUpdate;

    protected override void Awake()
    {
        base.Awake();
        m_isUpdate = false;
    }

    public override void Trigger( TutorialHUD hud )
    {
        m_hud = hud;
        m_isUpdate = true;
        SetPeersActive( true );
        m_waitSecond = -1.0f;
        hud.CallPopup( this );
        
        m_arrowWaitCount = m_arrowWait;
    }

    private void Update()
    {
        if( m_isUpdate == false )
        {
            return;
        }

        // If m_arrowWait is 0 or less this branch is skipped, so OnClick and
        // StartDashMeterTutorial are never sent and only the finish check runs.
        if( m_arrowWaitCount > 0.0f )
        {
            m_arrowWaitCount -= IndependantTimeDelta.DeltaPauseInGame;
            if( m_arrowWaitCount <= 0.0f )
            {
                SendMessage( "OnClick" );
                DashMeter.Instance.StartDashMeterTutorial();
            }
        }
        else if( DashMeter.Instance.IsFinishDashMeterTutorial() )
        {
            m_hud.ClosePopup();
            m_isUpdate = false;
            SonicSplineTracker.Tracker.Dive();
        }
    }
}
