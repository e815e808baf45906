/*
 * Builds a vertical popup list by cloning a template item under a root object and stacking each
 * new item below the earlier ones. The root and its background are shown or hidden together.
 * m_index counts the placed items and sets each new item's offset, so Clear resets it along with
 * the list. m_enable holds the open state: Toggle flips it, and MakeObject restores the root to it
 * after creating an item.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuPopupList<T> : MonoBehaviour where T : MonoBehaviour
{
	[SerializeField]	protected	UIDraggableCamera	m_draggableCamera	= null;
	[SerializeField]	private		UIViewport			m_viewport			= null;

	[SerializeField]	protected	GameObject			m_rootObject		= null;
	[SerializeField]	protected	GameObject			m_rootBgObject		= null;
	[SerializeField]	protected	float				m_margin			= 8.0f;

	[SerializeField]
	protected T			m_itemTemplate		= null;
	protected List<T>	m_itemList			= new List<T>();

	private int m_index		= 0;
	private bool m_enable	= false;

	protected T MakeObject( string name )
	{
		this.m_rootObject.SetActive( true );
		// The root must be active before children are added; it is shut again below when the
		// list is closed.
		GameObject createObject = NGUITools.AddChild( this.m_rootObject, this.m_itemTemplate.gameObject );
		createObject.name = name;
		createObject.transform.localScale = this.m_itemTemplate.transform.localScale;
		
		UIDragCamera[] dragCamera = createObject.GetComponentsInChildren<UIDragCamera>( true );
		// Only the first UIDragCamera found is linked to the list's camera, so the template must
		// contain at least one.
		dragCamera[0].draggableCamera = this.m_draggableCamera;
		
		T component = createObject.GetComponent<T>();
		this.AddObject( component );
		this.m_rootObject.SetActive( this.m_enable );
		return component;
	}

	/// <summary>
	/// Skips an item that is already listed. Otherwise it moves the item down by its own height
	/// times the index in world space, and by m_margin times the index in local space. For example,
	/// the third item (index 2), 30 high with margin 8, drops 60 world units and 16 local units.
	/// </summary>
	protected void AddObject( T item )
	{
		T result = m_itemList.Find(( T obj )=> { return obj == item; } );
		if( result != null ) return;

		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds( item.gameObject.transform );
		Vector3 absolutePos = item.gameObject.transform.position;
		absolutePos.y -= bounds.size.y * this.m_index;
		item.gameObject.transform.position = absolutePos;

		Vector3 relativePos = item.gameObject.transform.localPosition;
		relativePos.y -= this.m_margin * this.m_index;
		item.gameObject.transform.localPosition = relativePos;

		item.enabled = true;

		this.m_itemList.Add( item );
		this.m_index ++;
	}

	public void Clear()
	{
		for( int i = 0; i < this.m_itemList.Count; i ++ )
		{
			GameObject.Destroy( m_itemList[i].gameObject );
		}
		this.m_itemList.Clear();
		this.m_index = 0;
	}

	public void SetViewportCamera( Camera camera )
	{
		if( this.m_viewport != null )
		{
			this.m_viewport.sourceCamera = camera;
		}
	}

	public void Toggle()
	{
		this.m_enable = this.m_enable ^ true;
		this.SetPopupListVisible( this.m_enable );
	}

	public void SetPopupListVisible( bool visible )
	{
		if( this.m_rootObject != null )
		{
			this.m_rootObject.SetActive( visible );
		}
		if( this.m_rootBgObject != null )
		{
			this.m_rootBgObject.SetActive( visible );
		}
	}
}
