// Part of the engine stand-in: stands in for the engine's Behaviour (a component that can be enabled),
// and holds the lifecycle state of scripts.
namespace UnityEngine
{
	/// <summary>A component that can be enabled and disabled; it gets Awake, OnEnable, Start, OnDisable and OnDestroy.</summary>
	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		internal bool m_awake;
		internal bool m_started;
		internal bool m_live;

		/// <summary>Enabled; the change runs OnEnable or OnDisable when the object is active.</summary>
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled != value)
				{
					m_enabled = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// Runs Awake on the first activation, then OnEnable or OnDisable when being active and enabled
		/// changes; stops the coroutines of an inactive object.
		/// </summary>
		internal void Refresh()
		{
			if (m_destroyed)
			{
				return;
			}
			if (!m_awake && m_gameObject.activeInHierarchy)
			{
				m_awake = true;
				Messages.Send(this, "Awake", null);
			}
			bool active = m_gameObject.activeInHierarchy;
			bool live = active && m_awake && m_enabled && !m_destroyed;
			if (live != m_live)
			{
				m_live = live;
				Messages.Send(this, live ? "OnEnable" : "OnDisable", null);
			}
			if (!active)
			{
				EngineRuntime.StopCoroutines(this);
			}
		}
	}
}
