// NGUI stand-in: a scroll bar, a foreground bar over a background, both sprites.
/// <summary>
/// A scroll bar: scrollValue (0 to 1) is where the bar stands, barSize (0 to 1) its length as a
/// part of the background, along direction.
/// </summary>
public class UIScrollBar : UnityEngine.MonoBehaviour
{
	public enum Direction
	{
		Horizontal,
		Vertical,
	}

	public Direction direction = Direction.Horizontal;
	public UISprite background;
	public UISprite foreground;
	public float scrollValue = 0f;
	public float barSize = 1f;
}
