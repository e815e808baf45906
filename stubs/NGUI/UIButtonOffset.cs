// NGUI stand-in: the button component that moves its button while pressed. Presses are only
// messages here, so it holds only its enabled state, which callers switch.
/// <summary>
/// A button's press effect; callers switch it on and off.
/// </summary>
public class UIButtonOffset : UnityEngine.MonoBehaviour
{
}
