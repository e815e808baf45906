// Running-game stand-in: the reef built along the track, which is not in these sources. It holds
// the time of day its materials were last set for.
using UnityEngine;

namespace IntSystem
{
	/// <summary>
	/// The reef beside the track, coloured for the time of day.
	/// </summary>
	public class BuildReef : MonoBehaviour
	{
		public static BuildReef m_instance;

		private int m_timeOfDay;

		void Awake()
		{
			m_instance = this;
		}

		/// <summary>
		/// Sets the reef's materials for the background's time of day.
		/// </summary>
		public void UpdateMaterial()
		{
			m_timeOfDay = BGTimeManager.CurrentTime;
		}
	}
}
