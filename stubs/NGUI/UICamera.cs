// NGUI stand-in: the component that sends input events to the widgets a camera draws. Presses
// reach buttons here as SendMessage("OnClick") on their object, so it holds only its enabled state.
/// <summary>
/// The event camera of a UI layer; callers switch it on and off.
/// </summary>
public class UICamera : UnityEngine.MonoBehaviour
{
}
