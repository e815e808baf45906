// Part of the engine stand-in: stands in for the engine's WaitForSeconds yield instruction.
namespace UnityEngine
{
	/// <summary>Yielded from a coroutine: resumes it after that many seconds of game time (Time.time).</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}
}
