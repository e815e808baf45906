// NGUI stand-in: the component that lets a widget drag a list's camera.
/// <summary>
/// Dragging this widget moves draggableCamera.
/// </summary>
public class UIDragCamera : UnityEngine.MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
