// Part of the engine stand-in: stands in for the engine's Renderer, reduced to the box its model fills.
namespace UnityEngine
{
	/// <summary>Draws a model; here only the model's box (set by the asset bundle that holds it).</summary>
	public class Renderer : Component
	{
		internal Bounds m_localBounds;

		/// <summary>The materials the model is drawn with, shared with every renderer using them.</summary>
		public Material[] sharedMaterials { get; set; } = new Material[0];

		/// <summary>The box around the model in world space: its model-space box moved, turned and scaled by the Transform.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds world = new Bounds();
				for (int i = 0; i < 8; i++)
				{
					Vector3 min = m_localBounds.min;
					Vector3 max = m_localBounds.max;
					Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
					Vector3 point = transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, corner);
					if (i == 0)
					{
						world = new Bounds(point, Vector3.zero);
					}
					world.Encapsulate(point);
				}
				return world;
			}
		}

		internal override void CopyFrom(Component source)
		{
			m_localBounds = ((Renderer)source).m_localBounds;
			sharedMaterials = ((Renderer)source).sharedMaterials;
		}
	}
}
