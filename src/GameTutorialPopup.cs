/*
 * Shows one tutorial popup described by a GameTutorialPopupTrigger and closes it either after a
 * countdown or once the player performs the required control. SetController must come before
 * SetParam, which reads the trigger and may set TimeScaler.Scale to 0. Close runs at most once per
 * enable, clicking m_root, clearing controller limits and calling the trigger's Finish; disabling
 * restores the time scale unless the trigger is marked to continue.
 */
using System;
using UnityEngine;

public class GameTutorialPopup : MonoBehaviour
{
    [SerializeField]
    private GameObject              m_root;
    [SerializeField]
    private GameObject              m_label;

    private GameTutorialPopupTrigger    m_trigger;

    private SonicController             m_controller;
    private float                       m_timer;
    private SonicController.Type        m_control;
    private bool                        m_isClose;

    public void SetController( SonicController controller )
    {
        m_controller = controller;
    }

    private void OnEnable()
    {
        EventDispatch.RegisterInterest( "OnGameSuspended", this );

        m_isClose = false;
    }


    public void SetParam( GameTutorialPopupTrigger trigger )
    {
        LocalisedStringProperties.SetLocalisedString( m_label, trigger.PopupTextID );
        m_timer = trigger.WaitSecond;
        m_control = trigger.ControlLimit;

        // With a required control, the timer is set negative so Update never closes by time and
        // waits for that control instead.
        if( m_control != SonicController.Type.None )
        {
            m_controller.SetAllow( m_control );
            m_timer = -1.0f;
        }
        else
        {
            m_controller.AddLimit( SonicController.Type.All );
        }

        if( trigger.IsPause )
        {
            TimeScaler.Scale = 0.0f;
        }

        m_trigger = trigger;
    }

    private void OnDisable()
    {
        EventDispatch.UnregisterInterest( "OnGameSuspended", this );

        if( !m_trigger.IsContinue )
        {
            TimeScaler.Scale = 1.0f;
        }
    }

    private void Update()
    {
        if( m_isClose )
            return;

        bool isClose = false;

        if( m_control == SonicController.Type.None )
        {
            // A WaitSecond of 0 or less with no control leaves the timer inactive, so the popup
            // stays until Close is called from outside or the game is suspended.
            if( m_timer > 0.0f )
            {
                m_timer -= IndependantTimeDelta.DeltaPauseInGame;

                if( m_timer <= 0.0f )
                {
                    isClose = true;
                }
            }
        }
        else
        {
            if( m_controller.isControl( m_control ) )
            {
                isClose = true;
            }
        }

        if( isClose == true )
        {
            Close();
        }
    }

    public void Close()
    {
        if( !m_isClose )
        {
            m_root.SendMessage( "OnClick" );
            m_controller.ClearLimit();
            m_trigger.Finish();
            m_isClose = true;
        }
    }

    private void Event_OnGameSuspended( )
    {
        Close();
        TimeScaler.Scale = 1.0f;
    }
}
