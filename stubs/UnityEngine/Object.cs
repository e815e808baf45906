// Part of the engine stand-in: stands in for the engine's base object (UnityEngine.Object).
namespace UnityEngine
{
	/// <summary>Base of everything the engine owns. A destroyed object compares equal to null.</summary>
	public class Object
	{
		private static int s_nextId;

		private readonly int m_id = ++s_nextId;
		internal bool m_destroyed;

		/// <summary>The object's name.</summary>
		public virtual string name { get; set; }

		/// <summary>Destroys a game object or component at the end of the frame, or t seconds of game time later.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if ((object)obj != null)
			{
				EngineRuntime.QueueDestroy(obj, t);
			}
		}

		/// <summary>Clones a game object (or the object of a component) with its hierarchy.</summary>
		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original);
		}

		/// <summary>Clones as Instantiate(original) and places the clone at a world position and rotation.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Cloner.Clone(original);
			Transform transform = ((clone as GameObject) ?? ((Component)clone).gameObject).transform;
			transform.position = position;
			transform.rotation = rotation;
			return clone;
		}

		/// <summary>Keeps the object across scene loads; there is one scene here, so nothing to do.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		internal Object ShallowCopy()
		{
			return (Object)MemberwiseClone();
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_destroyed;
			bool bNull = (object)b == null || b.m_destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return m_id;
		}
	}
}
