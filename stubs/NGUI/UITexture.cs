// NGUI stand-in: a widget drawing one texture.
using UnityEngine;

/// <summary>
/// Shows mainTexture.
/// </summary>
public class UITexture : UIWidget
{
	public Texture mainTexture;
}
