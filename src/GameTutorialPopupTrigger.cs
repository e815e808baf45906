/*
 * Holds the settings for one tutorial popup and shows or hides the sibling objects under the same
 * parent around it. Awake gathers those siblings once. Trigger activates them, asks the HUD for a
 * popup only when a text ID is set, and sends OnClick to this object; Finish, called by the popup
 * on close, deactivates them again.
 */
using System;
using UnityEngine;

public class GameTutorialPopupTrigger : MonoBehaviour
{
    [SerializeField]
    private string                  m_popupTextID;
    [SerializeField]
    protected float                 m_waitSecond = 1.2f;
    [SerializeField]
    private bool                    m_isPause = true;
    [SerializeField]
    private SonicController.Type    m_controlLimit;

    private GameObject[]            m_peers;
    private bool                    m_isContinue;

    public string PopupTextID
    {
        get { return m_popupTextID; }
    }

    public float WaitSecond
    {
        get { return m_waitSecond; }
    }

    public SonicController.Type ControlLimit
    {
        get { return m_controlLimit; }
    }

    public bool IsPause
    {
        get { return m_isPause; }
    }

    /// <summary>
    /// Set from outside and read when the popup is disabled, to decide whether the time scale is
    /// left as it is.
    /// </summary>
    public bool IsContinue
    {
        get { return m_isContinue; }
        set { m_isContinue = value; }
    }

    protected virtual void Awake()
    {
        FindPeers();
    }

    public virtual void Trigger( TutorialHUD hud )
    {
        SetPeersActive( true );
        if( m_popupTextID != null && m_popupTextID != string.Empty)
        {
            hud.CallPopup( this );
        }
        SendMessage( "OnClick" );
    }

    public void Finish()
    {
        SetPeersActive( false );
    }

    private void FindPeers()
    {
        Transform thisTransform = transform;
        Transform parent = thisTransform.parent;
        if( parent != null )
        {
            int childCount = parent.childCount;
            if( childCount > 1 )
            {
                // Example: a parent with three children gives a two-element array of the other
                // two; with no parent or a single child, m_peers stays null and SetPeersActive
                // does nothing.
                m_peers = new GameObject [childCount - 1];

                int index = 0;
                for( int i = 0; i < childCount; ++i )
                {
                    Transform child = parent.GetChild( i );
                    if( child != thisTransform )
                    {
                        m_peers[ index ] = child.gameObject;
                        ++index;
                    }
                }
            }
        }
    }

    protected void SetPeersActive( bool active )
    {
        if( m_peers != null )
        {
            for( int i = 0; i < m_peers.Length; ++i )
            {
                m_peers[i].SetActiveRecursively( active );
            }
        }
    }
}
