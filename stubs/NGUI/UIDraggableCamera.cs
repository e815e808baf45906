// NGUI stand-in: the camera a list is dragged with. Its callers find the viewport beside it, move
// it, and read the widgets it shows (rootForBounds).
/// <summary>
/// A draggable list's camera: scale weighs a drag on each axis, rootForBounds holds the list's
/// widgets.
/// </summary>
public class UIDraggableCamera : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector2 scale = new UnityEngine.Vector2(1f, 1f);
	public UnityEngine.Transform rootForBounds;
}
