/*
 * Keeps an NGUI scroll bar in step with a draggable camera. Each frame it compares the content
 * bounds under rootForBounds with the viewport box measured once in Start. It then clamps the
 * camera inside the content and sets the bar's value and size. Content that fits the view hides
 * the bar and pins the camera to the start edge.
 */
using UnityEngine;

public class MenuScrollBar : MonoBehaviour
{
	[SerializeField]
	private UIScrollBar			m_scrollBar			= null;

	[SerializeField]
	private UIDraggableCamera m_draggableCamera	= null;

	[SerializeField]
	private UIViewport m_viewPort				= null;

	private Bounds m_viewPortBounds;

	public Vector2 scrollScale
	{
		get { return m_draggableCamera.scale; }
		set { m_draggableCamera.scale = value; }
	}

	/// <summary>
	/// Moves the camera only along the bar's axis; the next Update clamps it into range.
	/// </summary>
	public void LookAtObject( GameObject obj )
	{
		if( obj != null )
		{
			Vector3 pos = m_draggableCamera.transform.position;
			Vector3 target = obj.transform.position;
			switch( m_scrollBar.direction )
			{
			case UIScrollBar.Direction.Horizontal:
				pos.x = target.x;
				break;
			case UIScrollBar.Direction.Vertical:
				pos.y = target.y;
				break;
			}
			m_draggableCamera.transform.position = pos;
		}
	}
	
	void Start()
	{
		Vector3 topLeft = m_viewPort.topLeft.position;
		Vector3 bottomRight = m_viewPort.bottomRight.position;

		Vector3 size = new Vector3( Mathf.Abs( bottomRight.x - topLeft.x ), Mathf.Abs( bottomRight.y - topLeft.y ), Mathf.Abs( bottomRight.z - topLeft.z ) );
		Vector3 center = topLeft + size / 2.0f;
		m_viewPortBounds = new Bounds( center, size );
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void Update()
	{
		switch( m_scrollBar.direction )
		{
		case UIScrollBar.Direction.Horizontal:
			this.Update_Horizontal();
			break;
		case UIScrollBar.Direction.Vertical:
			this.Update_Vertical();
			break;
		}
	}

	private void SetVisible( bool visible )
	{
		this.m_scrollBar.background.enabled = visible;
		this.m_scrollBar.foreground.enabled = visible;
	}

	private void Update_Horizontal()
	{
		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds( this.m_draggableCamera.rootForBounds );
		float viewWidth = m_viewPortBounds.size.x;
		float imageWidth = bounds.size.x;
		Vector3 pos = this.m_draggableCamera.transform.position;

		// start and end are the camera positions where the view's edges meet the content's edges.
		// For example, content 1000 wide centred at 0 with a view 400 wide gives start -300 and
		// end 300. A camera at 0 then gives value 0.5 and bar size 0.4.
		Vector3 start = bounds.center - bounds.extents + m_viewPortBounds.extents;
		Vector3 end = bounds.center + bounds.extents - m_viewPortBounds.extents;

		if( viewWidth < imageWidth )
		{
			SetVisible( true );

			// scroll 値の計算
			float value = ( pos - start ).x / ( end - start ).x;
			value = (value < 0.0f) ? 0.0f: value;
			value = (value > 1.0f) ? 1.0f: value;
			this.m_scrollBar.scrollValue =  value;
			this.m_scrollBar.barSize = viewWidth / imageWidth;

			// The clamp comes after the value is computed, so a drag past an edge reads as 0 or 1
			// and is pulled back.
			pos.x = (pos.x < start.x) ? start.x : pos.x;
			pos.x = (pos.x > end.x) ? end.x : pos.x;
		}
		else
		{
			SetVisible( false );

			pos.x = start.x;
		}

		this.m_draggableCamera.transform.position = pos;
	}

	private void Update_Vertical()
	{
		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds( this.m_draggableCamera.rootForBounds );
		float viewHeight = m_viewPortBounds.size.y;
		float imageHeight = bounds.size.y;
		Vector3 pos = this.m_draggableCamera.transform.position;
		
		// Vertical start is the content's top, so the clamps below compare in reverse because
		// start.y lies above end.y.
		Vector3 start = bounds.center + bounds.extents - m_viewPortBounds.extents;
		Vector3 end = bounds.center - bounds.extents + m_viewPortBounds.extents;
		
		if( viewHeight < imageHeight )
		{
			SetVisible( true );

			// scroll 値の計算
			float value = ( pos - start ).y / ( end - start ).y;
			value = (value < 0.0f) ? 0.0f: value;
			value = (value > 1.0f) ? 1.0f: value;
			this.m_scrollBar.scrollValue = value;
			this.m_scrollBar.barSize = viewHeight / imageHeight;
			
			pos.y = (pos.y > start.y) ? start.y : pos.y;
			pos.y = (pos.y < end.y) ? end.y : pos.y;
		}
		else
		{
			SetVisible( false );

			pos.y = start.y;
		}
		
		this.m_draggableCamera.transform.position = pos;
	}
}
