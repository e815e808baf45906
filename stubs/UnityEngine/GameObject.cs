// Part of the engine stand-in: stands in for the engine's GameObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An object of the scene: a Transform, components, and an active flag.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		private readonly Transform m_transform;
		internal bool m_activeSelf = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			AddRaw(m_transform);
			EngineRuntime.Register(this);
		}

		/// <summary>The object's Transform.</summary>
		public Transform transform { get { return m_transform; } }

		/// <summary>The object's Animation component, or null (the engine's shortcut property).</summary>
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>The object's own active flag.</summary>
		public bool activeSelf { get { return m_activeSelf; } }

		/// <summary>Active, and so are all its parents.</summary>
		public bool activeInHierarchy { get { return m_activeSelf && ((object)m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); } }

		/// <summary>Sets the active flag; components under it get Awake, OnEnable or OnDisable as the change requires.</summary>
		public void SetActive(bool value)
		{
			if (m_activeSelf != value)
			{
				m_activeSelf = value;
				RefreshHierarchy();
			}
		}

		/// <summary>Sets the active flag of this object and of every object under it.</summary>
		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject go in Hierarchy())
			{
				go.m_activeSelf = state;
			}
			RefreshHierarchy();
		}

		/// <summary>The first active object with that name.</summary>
		public static GameObject Find(string name)
		{
			return EngineRuntime.AllObjects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds a new component; on an active object it gets Awake and OnEnable at once.</summary>
		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType, true);
			AddRaw(component);
			if (component is Behaviour)
			{
				((Behaviour)component).Refresh();
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return m_components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return m_components.Find(c => type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>()
		{
			return m_components.OfType<T>().ToArray();
		}

		/// <summary>The first T on this object or under it, among active objects.</summary>
		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>(false).FirstOrDefault();
		}

		/// <summary>Every T on this object and under it, depth first; inactive objects only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Hierarchy().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.m_components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// Calls the method of that name on every component of the object (when active), passing value to a
		/// method that takes one parameter.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			bool received = false;
			foreach (Component component in m_components.ToArray())
			{
				received |= Messages.Send(component, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		internal void AddRaw(Component component)
		{
			component.m_gameObject = this;
			m_components.Add(component);
		}

		/// <summary>This object and every object under it, depth first, parents before children.</summary>
		internal List<GameObject> Hierarchy()
		{
			List<GameObject> list = new List<GameObject>();
			Collect(list);
			return list;
		}

		private void Collect(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform child in m_transform.m_children)
			{
				child.gameObject.Collect(list);
			}
		}

		/// <summary>Brings every Behaviour under this object in line with its active and enabled state.</summary>
		internal void RefreshHierarchy()
		{
			foreach (Behaviour behaviour in Hierarchy().SelectMany(go => go.m_components.OfType<Behaviour>()).ToList())
			{
				behaviour.Refresh();
			}
		}
	}
}
