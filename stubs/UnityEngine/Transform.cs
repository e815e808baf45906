// Part of the engine stand-in: stands in for the engine's Transform (position, rotation, scale, hierarchy).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Place of an object and its link to parent and children. World position = parent's world position
	/// + parent's world rotation * (parent's world scale ⊙ local position).
	/// </summary>
	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		internal Transform()
		{
		}

		/// <summary>
		/// The parent; setting it keeps the world position, rotation and scale, and runs OnEnable/OnDisable
		/// when the object's activity changes with it.
		/// </summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (ReferenceEquals(value, m_parent))
				{
					return;
				}
				Vector3 position = this.position;
				Quaternion rotation = this.rotation;
				Vector3 scale = lossyScale;
				SetParentRaw(value);
				this.position = position;
				this.rotation = rotation;
				localScale = Vector3.Divide(scale, (object)m_parent == null ? Vector3.one : m_parent.lossyScale);
				gameObject.RefreshHierarchy();
			}
		}

		public int childCount { get { return m_children.Count; } }

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public Vector3 localPosition { get; set; } = Vector3.zero;

		public Vector3 position
		{
			get { return (object)m_parent == null ? localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, localPosition); }
			set { localPosition = (object)m_parent == null ? value : Vector3.Divide(m_parent.rotation.Inverse() * (value - m_parent.position), m_parent.lossyScale); }
		}

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Quaternion rotation
		{
			get { return (object)m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = (object)m_parent == null ? value : m_parent.rotation.Inverse() * value; }
		}

		public Vector3 localScale { get; set; } = Vector3.one;
		internal Vector3 lossyScale { get { return (object)m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }

		/// <summary>Turns by Euler angles (degrees) about the object's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		/// <summary>Turns so that the forward axis points at worldPosition, with the up axis towards worldUp.</summary>
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		internal void SetParentRaw(Transform parent)
		{
			if ((object)m_parent != null)
			{
				m_parent.m_children.Remove(this);
			}
			m_parent = parent;
			if ((object)parent != null)
			{
				parent.m_children.Add(this);
			}
		}
	}
}
