/*
 * Scales this object up when the screen, measured in UIRoot height units, is wider than the
 * reference width, and caps the factor at root height divided by the reference height. Resize runs
 * when the StartGameState interest registered in Start is handled.
 */
using UnityEngine;

public class MenuAdjustment : MonoBehaviour
{
	[SerializeField] UIRoot		m_root;

	private Vector3				m_baseScale;
	private int					m_rootHeight;

	// NGUIで決まった値から、どの程度大きくするか
	[SerializeField]
	private int					m_manualWidth = 1280;

	// NGUIで決まった値から、どの程度大きくするか
	[SerializeField]
	private int					m_manualHeight = 1600;

	// Use this for initialization
	private void Start()
	{
		// Captured once, so repeated Resize calls scale the original size rather than compounding.
		m_baseScale = gameObject.transform.localScale;
		
		m_rootHeight = m_root.manualHeight;

		EventDispatch.RegisterInterest( "StartGameState", this );
	}

	// Update is called once per frame
	private void Update()
	{
	}

	public void Resize()
	{
		if (null == m_root || m_manualWidth <= 0)
		{
			return;
		}

		// With a root height of 2000, a 1920x1080 screen gives 3555.6 units of width and a factor
		// of 2.78, capped at 1.25. A 1080x1920 screen gives 0.88, raised to 1.0.
		float heightRate = (float)m_rootHeight / (float)Screen.height;
		float currentWidth = heightRate * Screen.width;

		float add = currentWidth / m_manualWidth;
		
		if( add < 1.0f )
		{
			add = 1.0f;
		}
		else
		if( add > (float)m_rootHeight / (float)m_manualHeight )
		{
			// 縦長デバイス対応
			add = (float)m_rootHeight / (float)m_manualHeight;
		}

		gameObject.transform.localScale = m_baseScale * add;
	}

	private void Event_StartGameState(GameState.Mode state)
	{
		Resize();
	}
}
