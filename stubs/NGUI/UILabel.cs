// NGUI stand-in: a text widget.
/// <summary>
/// Shows its text.
/// </summary>
public class UILabel : UIWidget
{
	public string text = string.Empty;
}
