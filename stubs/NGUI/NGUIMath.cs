// NGUI stand-in: NGUI's geometry helpers.
using UnityEngine;

/// <summary>
/// Widget geometry. A widget's size is its scale (NGUI's widgets are sized by their transform),
/// centred on its position.
/// </summary>
public static class NGUIMath
{
	/// <summary>
	/// The world-space box holding the active widgets under trans (trans included); an empty box
	/// at trans when there are none.
	/// </summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0)
		{
			return new Bounds(trans.position, Vector3.zero);
		}
		Bounds bounds = new Bounds(widgets[0].transform.position, Vector3.zero);
		foreach (UIWidget widget in widgets)
		{
			Vector3 scale = Vector3.one;
			for (Transform t = widget.transform; t != null; t = t.parent)
			{
				scale = Vector3.Scale(scale, t.localScale);
			}
			for (int corner = 0; corner < 4; corner++)
			{
				Vector3 offset = new Vector3((corner % 2 - 0.5f) * scale.x, (corner / 2 - 0.5f) * scale.y, 0f);
				bounds.Encapsulate(widget.transform.position + widget.transform.rotation * offset);
			}
		}
		return bounds;
	}
}
