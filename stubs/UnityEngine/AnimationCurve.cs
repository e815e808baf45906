// Part of the engine stand-in: stands in for the engine's AnimationCurve and Keyframe.
namespace UnityEngine
{
	/// <summary>A value over time through keys, straight lines between them, flat beyond the ends.</summary>
	public class AnimationCurve
	{
		private readonly Keyframe[] m_keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_keys = keys;
		}

		/// <summary>The curve's value at time.</summary>
		public float Evaluate(float time)
		{
			if (m_keys.Length == 0)
			{
				return 0f;
			}
			if (time <= m_keys[0].time)
			{
				return m_keys[0].value;
			}
			for (int i = 1; i < m_keys.Length; i++)
			{
				if (time <= m_keys[i].time)
				{
					Keyframe from = m_keys[i - 1];
					Keyframe to = m_keys[i];
					return from.value + (to.value - from.value) * (time - from.time) / (to.time - from.time);
				}
			}
			return m_keys[m_keys.Length - 1].value;
		}
	}

	/// <summary>One key of a curve: a value at a time.</summary>
	public struct Keyframe
	{
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}

		public float time { get; private set; }
		public float value { get; private set; }
	}
}
