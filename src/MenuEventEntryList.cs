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
	/// The index-th row of the list: the one there when it exists, else a new row copied from
	/// template (the list's own when null).
	/// </summary>
	public MenuEntryInfo AddItem(MenuEntryInfo template, int index)
	{
		if (index < m_items.Count)
		{
			return m_items[index];
		}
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
	/// Moves the view to the index-th row.
	/// </summary>
	public void LookAtObject(int index)
	{
		m_scrollBar.LookAtObject(m_items[index].gameObject);
	}
}
