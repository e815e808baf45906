// Part of the engine stand-in: stands in for the engine's Camera, with the view angle its callers set.
namespace UnityEngine
{
	/// <summary>A camera: its vertical field of view in degrees (60 as the engine's default).</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
	}
}
