// NGUI stand-in: the base of the drawn widgets, holding the colour the game's files set.
using UnityEngine;

/// <summary>
/// A drawn widget: its colour and alpha.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}
