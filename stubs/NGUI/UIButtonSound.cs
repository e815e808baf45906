// NGUI stand-in: the button component that plays a sound when its button is pressed. Presses are only
// messages here, so it holds only its enabled state, which callers switch.
/// <summary>
/// A button's press effect; callers switch it on and off.
/// </summary>
public class UIButtonSound : UnityEngine.MonoBehaviour
{
}
