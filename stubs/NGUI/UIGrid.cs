// NGUI stand-in: lays a widget's children out in a grid.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lines up the active children on Reposition, one cell (NGUI's default 200 units) apart from
/// left to right, sorted by name when sorted is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
	private const float CELL_WIDTH = 200f;

	public bool sorted = false;

	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				children.Add(child);
			}
		}
		if (sorted)
		{
			children.Sort((Transform a, Transform b) => string.CompareOrdinal(a.name, b.name));
		}
		for (int i = 0; i < children.Count; i++)
		{
			children[i].localPosition = new Vector3(i * CELL_WIDTH, 0f, 0f);
		}
	}
}
