// Part of the engine stand-in: stands in for the engine's Camera, with the view angle its callers set and its viewport projection.
namespace UnityEngine
{
	/// <summary>A camera: its vertical field of view in degrees (60 as the engine's default).</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		/// <summary>
		/// A world point in the view: x and y from 0 to 1 across the screen, z its distance in
		/// front of the camera (the camera looks along +z; its rotation is not applied).
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float height = 2f * d.z * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
			float width = height * Screen.width / Screen.height;
			return new Vector3(d.x / width + 0.5f, d.y / height + 0.5f, d.z);
		}
	}
}
