/*
 * Drives a digit-image timer from the mission time and tints all child sprites by the time state
 * each frame. When HUD visibility changes, it switches its display with an "OnClick" message.
 */
using UnityEngine;


public class MissionTimerHUD : NumImageTimer
{


    [SerializeField]
    private Color m_ColorTimeUp;
    [SerializeField]
    private Color m_ColorExtend;

	void Start()
	{
        this.enabled = true;
		m_isVisible = false;
		EventDispatch.RegisterInterest( "OnHudVisibility", this );
		// Passing true includes inactive children, so hidden sprites are tinted too.
		m_spriteList = GetComponentsInChildren<UISprite>(true);
	}
		

	void Update()
	{
		float time = MissionManager.Instance.GetTime();
		if( !MissionManager.Instance.IsBusy | time < 0.0f ) {
			return;
		}

        Color tColor = Color.white;
        // Any time type other than TimeUp and Extend uses white.
        switch (MissionManager.Instance.GetTimeType())
        {
            case MissionManager.emTimeType.TimeUp:
                tColor = m_ColorTimeUp;
                break;
            case MissionManager.emTimeType.Extend:
                tColor = m_ColorExtend;
                break;
        }
        for (int i = 0; i < m_spriteList.Length; i++)
        {
            m_spriteList[i].color = tColor;
        }
		Time = time;
	}

	void Event_OnHudVisibility(bool visible, HudDisplay.VisibilityState state, GameState.Mode gamestate)
	{
		SetVisible( visible );
	}

	private void SetVisible(bool visible)
	{
		// An idle mission or a negative time forces the hidden state, whatever was requested.
		if( !MissionManager.Instance.IsBusy | MissionManager.Instance.GetTime() < 0.0f ) {
			visible = false;
		}
		if( m_isVisible != visible ) {
			// Sent only when the tracked state actually changes, so repeated visibility events
			// with the same value send nothing.
			SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );
			m_isVisible = visible;
		}
	}


	private UISprite[]	m_spriteList;
	private bool		m_isVisible;
}
