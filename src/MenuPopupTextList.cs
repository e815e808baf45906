/*
 * Text form of the popup list. Each Add clones the label template with the given text and enables
 * its box collider so it can be clicked. A click makes that label the selection, copies its text
 * into the template label, and toggles the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuPopupTextList : MenuPopupList<UILabel>
{
	public static MenuPopupTextList current;
	
	public List<UILabel> items
	{
		get { return this.m_itemList; }
	}

	public UILabel textLabel
	{
		get { return this.m_itemTemplate; }
		set { this.m_itemTemplate = value; }
	}

	public string selection
	{
		get { return m_selectedItem.text; }
		set
		{
			UILabel selected = m_itemList.Find( ( UILabel label )=> { return label.text == value; } );
			if( selected != null )
			{
				m_selectedItem = selected;
				if( this.textLabel != null )
				{
					this.textLabel.text = value;
				}
			}
		}
	}

	private UILabel m_selectedItem = null;

	public void Add( string text )
	{
		UILabel item = MakeObject( text );
		item.text = text;
		// MakeObject has already listed and placed the item, so this call is skipped by the
		// duplicate check.
		AddObject( item );

		BoxCollider box = item.gameObject.GetComponent<BoxCollider>();
		box.enabled = true;
	}

	private void OnSelectChange( GameObject obj )
	{
		if( obj != null )
		{
			UILabel label = obj.GetComponent<UILabel>();
			if( label != null )
			{
				this.selection = label.text;
				this.Toggle();
			}
		}
	}
}
