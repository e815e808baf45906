// NGUI stand-in: a text input field. The text typed into it is its text.
/// <summary>
/// An input field holding what was typed.
/// </summary>
public class UIInput : UnityEngine.MonoBehaviour
{
	public string text = string.Empty;
}
