// Part of the engine stand-in: stands in for the engine's legacy Animation component, which plays a model's clip.
namespace UnityEngine
{
	/// <summary>Plays the model's clip (its length set by the asset bundle that holds it) in game time.</summary>
	public class Animation : Behaviour
	{
		internal float m_length;
		private bool m_played;
		private float m_startTime;

		/// <summary>True from Play until the clip's length of game time has passed.</summary>
		public bool isPlaying { get { return m_played && Time.time - m_startTime < m_length; } }

		/// <summary>Plays the clip from its start.</summary>
		public bool Play()
		{
			m_played = true;
			m_startTime = Time.time;
			return true;
		}

		internal override void CopyFrom(Component source)
		{
			m_length = ((Animation)source).m_length;
		}
	}
}
