// Part of the engine stand-in: stands in for the engine's Coroutine, a routine run frame by frame.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// A running routine. Each step runs up to the next yield: null or any other value waits a frame,
	/// WaitForSeconds waits game time, a Coroutine or IEnumerator waits for that routine, a WWW waits until done.
	/// </summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour m_owner;
		private readonly IEnumerator m_routine;
		internal bool m_done;
		internal int m_lastFrame;
		private double m_until;
		private Coroutine m_waitFor;
		private WWW m_www;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		/// <summary>Runs the next step unless still waiting.</summary>
		internal void Step()
		{
			if ((m_waitFor != null && !m_waitFor.m_done) || (m_www != null && !m_www.isDone) || Time.s_time < m_until)
			{
				return;
			}
			m_waitFor = null;
			m_www = null;
			m_lastFrame = EngineRuntime.s_frame;
			bool more;
			try
			{
				more = m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				more = false;
			}
			if (!more)
			{
				m_done = true;
				return;
			}
			object current = m_routine.Current;
			if (current is WaitForSeconds)
			{
				m_until = Time.s_time + ((WaitForSeconds)current).m_seconds;
			}
			else if (current is Coroutine)
			{
				m_waitFor = (Coroutine)current;
			}
			else if (current is IEnumerator)
			{
				m_waitFor = m_owner.StartCoroutine((IEnumerator)current);
			}
			else if (current is WWW)
			{
				m_www = (WWW)current;
			}
		}
	}
}
