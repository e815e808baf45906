// NGUI stand-in: the camera a list is dragged with. Its callers only find the viewport beside it.
/// <summary>
/// A draggable list's camera.
/// </summary>
public class UIDraggableCamera : UnityEngine.MonoBehaviour
{
}
