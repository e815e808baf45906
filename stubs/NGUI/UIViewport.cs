// NGUI stand-in: fits a list's camera into a screen area of the UI drawn by another camera.
/// <summary>
/// The viewport of a list's camera: sourceCamera is the camera the UI around it is drawn with,
/// topLeft and bottomRight mark the area's corners.
/// </summary>
public class UIViewport : UnityEngine.MonoBehaviour
{
	public UnityEngine.Camera sourceCamera;
	public UnityEngine.Transform topLeft;
	public UnityEngine.Transform bottomRight;
}
