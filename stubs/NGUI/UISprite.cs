// NGUI stand-in: a sprite widget showing one sprite of its atlas by name.
/// <summary>
/// Shows the sprite named spriteName.
/// </summary>
public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
}
