// Part of the engine stand-in: stands in for the engine's Component.
using System;

namespace UnityEngine
{
	/// <summary>A part attached to a game object.</summary>
	public class Component : Object
	{
		internal GameObject m_gameObject;

		/// <summary>The object this component is attached to.</summary>
		public GameObject gameObject { get { return m_gameObject; } }

		/// <summary>The Transform of the object.</summary>
		public Transform transform { get { return m_gameObject.transform; } }

		/// <summary>A component's name is its object's name.</summary>
		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return m_gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_gameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, null, options);
		}

		/// <summary>Instantiate: copies the engine's own state of this kind of component from source (most kinds have none).</summary>
		internal virtual void CopyFrom(Component source)
		{
		}
	}
}
