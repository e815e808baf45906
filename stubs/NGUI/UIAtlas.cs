// NGUI stand-in: an atlas, the material its sprites are drawn with.
using UnityEngine;

/// <summary>
/// The sprites' shared material: a texture set on it shows on every sprite of the atlas.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
}
