// Part of the engine stand-in: stands in for the engine's Bounds (an axis-aligned box).
namespace UnityEngine
{
	/// <summary>An axis-aligned box given by its center and size.</summary>
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 center { get; set; }

		/// <summary>Half the size.</summary>
		public Vector3 extents { get; private set; }

		public Vector3 size
		{
			get { return extents * 2f; }
			set { extents = value * 0.5f; }
		}

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		/// <summary>Grows the box to hold point.</summary>
		public void Encapsulate(Vector3 point)
		{
			Vector3 min = Vector3.Min(this.min, point);
			Vector3 max = Vector3.Max(this.max, point);
			center = (min + max) * 0.5f;
			extents = (max - min) * 0.5f;
		}
	}
}
