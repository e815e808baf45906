/*
 * Shows a price on a menu widget. A positive cost fills and shows the cost label and shows the
 * ring or RSR icon. Zero or a negative cost shows the free label and hides both icons. Any widget
 * reference may be left unassigned and is then skipped.
 */
using UnityEngine;

public class MenuCost : MonoBehaviour
{
	public enum Type
	{
		None,
		Ring,
		RSR,
	}

	[SerializeField]
	private UILabel	m_costLabel	= null;

	[SerializeField]
	private UILabel	m_freeLabel	= null;

	[SerializeField]
	private UISprite	m_ringImage	= null;

	[SerializeField]
	private UISprite	m_rsrImage	= null;

	/// <summary>
	/// Hides the inherited Behaviour.enabled, so this turns the whole GameObject on or off rather
	/// than just the component.
	/// </summary>
	public bool enabled
	{
		get { return this.gameObject.activeInHierarchy; }
		set { this.gameObject.SetActive( value ); }
	}

	public void SetContent( int cost, Type type )
	{
		this.SetCost( cost );
		// A free item never shows a currency icon, whatever type is passed.
		if( cost > 0 )
		{
			this.SetType( type );
		}
		else
		{
			this.SetType( Type.None );
		}
	}

	public void SetCost( int cost )
	{
		if( cost > 0 )
		{
			if(m_freeLabel != null) m_freeLabel.enabled = false;
			if(m_costLabel != null)
			{
				m_costLabel.text = cost.ToString();
				m_costLabel.enabled = true;
			}
		}
		else
		{
			if(m_freeLabel != null) m_freeLabel.enabled = true;
			if(m_costLabel != null) m_costLabel.enabled = false;
		}
	}

	public void SetType( Type type )
	{
		switch( type )
		{
		case Type.None:
			if( m_ringImage != null ) m_ringImage.enabled = false;
			if( m_rsrImage != null ) m_rsrImage.enabled = false;
			break;
		case Type.Ring:
			if( m_ringImage != null ) m_ringImage.enabled = true;
			if( m_rsrImage != null ) m_rsrImage.enabled = false;
			break;
		case Type.RSR:
			if( m_ringImage != null ) m_ringImage.enabled = false;
			if( m_rsrImage != null ) m_rsrImage.enabled = true;
			break;
		}
	}
}
