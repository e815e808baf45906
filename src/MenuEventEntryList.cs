using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ranking list: rows copied from a template under the grid that lays them out, and the
/// view (the scroll bar's camera) moved to a row.
/// </summary>
public class MenuEventEntryList : MonoBehaviour
{
	[SerializeField] UIGrid m_grid;
	[SerializeField] MenuEntryInfo m_template;
	[SerializeField] MenuScrollBar m_scrollBar;

	List<MenuEntryInfo> m_items = new List<MenuEntryInfo>();

	public void ClearItem()
	{
		foreach (MenuEntryInfo item in m_items)
		{
			Destroy(item.gameObject);
		}
		m_items.Clear();
	}

	/// <summary>
	/// A hidden list drops its rows, so a reopened page shows only the rows of the page that comes
	/// back.
	/// </summary>
	void OnDisable()
	{
		ClearItem();
	}

	/// <summary>
	/// A new row copied from template (the list's own when null), the index-th of the list.
	/// </summary>
	public MenuEntryInfo AddItem(MenuEntryInfo template, int index)
	{
		GameObject row = NGUITools.AddChild(m_grid.gameObject, (template ?? m_template).gameObject);
		row.name = "Item" + index;
		row.SetActive(true);
		MenuEntryInfo item = row.GetComponent<MenuEntryInfo>();
		m_items.Add(item);
		return item;
	}

	public void Reposition()
	{
		m_grid.Reposition();
	}

	/// <summary>
	/// Moves the view to the index-th row; an empty list has none to move to.
	/// </summary>
	public void LookAtObject(int index)
	{
		if (index < m_items.Count)
		{
			m_scrollBar.LookAtObject(m_items[index].gameObject);
		}
	}
}
