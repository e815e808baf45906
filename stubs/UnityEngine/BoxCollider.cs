// Part of the engine stand-in: stands in for the engine's BoxCollider, the box that takes a UI
// widget's touches. Touches are queued messages here, so it holds only its enabled state.
namespace UnityEngine
{
	/// <summary>A collider box, which takes touches while enabled.</summary>
	public class BoxCollider : Component
	{
		public bool enabled { get; set; } = true;

		internal override void CopyFrom(Component source)
		{
			enabled = ((BoxCollider)source).enabled;
		}
	}
}
