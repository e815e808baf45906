/*
 * Shows one of three indicators (not complete, complete or caution) for the mission type set in
 * the Inspector or through Type. At the start of a new run, but not after a resurrection, it picks
 * the indicator from the mission's limit kind. Only the Over kind keeps being monitored. Update
 * watches it until the target is exceeded, then plays the completion sound, shows the complete
 * indicator and stops monitoring, so this happens once.
 */
using UnityEngine;

public class CountStatusHUD : MonoBehaviour
{
	public MissionManager.emType Type
	{
		set
		{
			m_type = value;
		}
	}


	void Start()
	{
		EventDispatch.RegisterInterest( "OnNewGameStarted", this );
        EventDispatch.RegisterInterest("ResetGameState", this);
        SetStatus(false,false,false);
    }


	void Update()
	{
		// m_monitorType is None unless an Over mission is being watched, so in every other case
		// this returns at once.
		if( !IsBusy( m_monitorType ) ) {
			return;
		}
		MissionManager.Content content = MissionManager.Instance.Contents[(int)m_monitorType];
		if( content.IsOverComplete() ) {
			MissionManager.Instance.PlayCompleteAudio();
			SetStatus(false, true, false);
			m_monitorType = MissionManager.emType.None;
		}
	}


	void Event_OnNewGameStarted()
	{
		// A resurrected run keeps the indicator state it had before.
		if( GameState.ResurrectCount != 0 ) {
			return;
		}

		if( !IsBusy( m_type ) ) {
			SetStatus(false,false,false);
			m_monitorType = MissionManager.emType.None;
			return;
		}

		// スピードレースの時はここでは出さない
		if( m_isSpeedLevel ) {
            SetStatus(false, false,false);
            m_monitorType = MissionManager.emType.None;
            return;
		}

		MissionManager.Content content = MissionManager.Instance.Contents[(int)m_type];
        // ミッションではないときは出さない
		if( content.Type == MissionManager.emLimit.None ) {
            SetStatus(false, false, false);
            m_monitorType = MissionManager.emType.None;
            return;
		}

		if( content.Type == MissionManager.emLimit.Over ) {
			SetStatus(true, false, false);
			m_monitorType = m_type;
			return;
		}
		SetStatus(false, false,true);
		m_monitorType = MissionManager.emType.None;
	}


	private bool IsBusy( MissionManager.emType type )
	{
		bool isBusy = MissionManager.Instance.IsBusy;
		// Type None counts as idle even while the manager is busy.
		isBusy &= !( type == MissionManager.emType.None );
		return isBusy;
	}


	private void SetStatus(bool isNotComplete, bool isComplete, bool isCaution)
	{
		m_notCompleteObj.SetActive( isNotComplete );
		m_completeObj.SetActive( isComplete );
		// The caution object is optional, but the other two are used without a check.
		if ( m_cautionObj != null ) {
			m_cautionObj.SetActive( isCaution );
		}
	}


    void Event_ResetGameState(GameState.Mode mode)
    {
        SetStatus(false, false, false);
        m_monitorType = MissionManager.emType.None;
    }


	[SerializeField] private GameObject m_completeObj;
	[SerializeField] private GameObject m_notCompleteObj;
	[SerializeField] private GameObject m_cautionObj;
	[SerializeField] private bool	    m_isSpeedLevel;
	[SerializeField] private MissionManager.emType m_type = MissionManager.emType.None;
	private MissionManager.emType m_monitorType = MissionManager.emType.None;
}
