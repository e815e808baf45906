// Part of the engine stand-in: stands in for the engine's Quaternion (rotations).
using System;

namespace UnityEngine
{
	/// <summary>A rotation. a * b rotates by b, then by a.</summary>
	public struct Quaternion
	{
		private readonly float m_x;
		private readonly float m_y;
		private readonly float m_z;
		private readonly float m_w;

		private Quaternion(float x, float y, float z, float w)
		{
			m_x = x;
			m_y = y;
			m_z = z;
			m_w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>Rotation by angle degrees about axis.</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.Normalized();
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		/// <summary>Rotation by z degrees about the z axis, then x about the x axis, then y about the y axis.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, new Vector3(0f, 0f, 1f));
		}

		/// <summary>The rotation turning the z axis to forward and the y axis towards up.</summary>
		internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 z = forward.Normalized();
			Vector3 x = Vector3.Cross(up, z).Normalized();
			Vector3 y = Vector3.Cross(z, x);
			float trace = x.x + y.y + z.z;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				return new Quaternion((y.z - z.y) / s, (z.x - x.z) / s, (x.y - y.x) / s, 0.25f * s);
			}
			if (x.x > y.y && x.x > z.z)
			{
				float s = (float)Math.Sqrt(1f + x.x - y.y - z.z) * 2f;
				return new Quaternion(0.25f * s, (y.x + x.y) / s, (z.x + x.z) / s, (y.z - z.y) / s);
			}
			if (y.y > z.z)
			{
				float s = (float)Math.Sqrt(1f + y.y - x.x - z.z) * 2f;
				return new Quaternion((y.x + x.y) / s, 0.25f * s, (z.y + y.z) / s, (z.x - x.z) / s);
			}
			float t = (float)Math.Sqrt(1f + z.z - x.x - y.y) * 2f;
			return new Quaternion((z.x + x.z) / t, (z.y + y.z) / t, 0.25f * t, (x.y - y.x) / t);
		}

		/// <summary>The opposite rotation.</summary>
		internal Quaternion Inverse()
		{
			return new Quaternion(-m_x, -m_y, -m_z, m_w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.m_w * b.m_x + a.m_x * b.m_w + a.m_y * b.m_z - a.m_z * b.m_y,
				a.m_w * b.m_y - a.m_x * b.m_z + a.m_y * b.m_w + a.m_z * b.m_x,
				a.m_w * b.m_z + a.m_x * b.m_y - a.m_y * b.m_x + a.m_z * b.m_w,
				a.m_w * b.m_w - a.m_x * b.m_x - a.m_y * b.m_y - a.m_z * b.m_z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Vector3 q = new Vector3(rotation.m_x, rotation.m_y, rotation.m_z);
			Vector3 t = Vector3.Cross(q, point) * 2f;
			return point + t * rotation.m_w + Vector3.Cross(q, t);
		}
	}
}
