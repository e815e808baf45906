/*
 * Checks how EventDispatch delivers an event to each listener registered for its name. It calls
 * the listener's Event_-prefixed method and passes the event's arguments. Registering the same
 * listener twice still gives one call per event, and unregistering stops the calls. A destroyed
 * MonoBehaviour listener is skipped, and null arguments count as no arguments.
 */
using UnityEngine;
using Xunit;

public class EventDispatchTests : SceneTest
{
	class Listener
	{
		public long m_score = -1;
		public string m_name;
		public int m_calls;

		void Event_OnScore(string name, long score)
		{
			m_name = name;
			m_score = score;
			m_calls++;
		}
	}

	class ListenerBehaviour : MonoBehaviour
	{
		public int m_calls;

		void Event_OnPing()
		{
			m_calls++;
		}
	}

	[Fact]
	public void EventReachesListenerWithArgumentsAndNotAfterUnregistering()
	{
		Listener listener = new Listener();
		EventDispatch.RegisterInterest("OnScore", listener);
		// The listener is registered a second time for the same event, yet the first event below
		// still gives only one call.
		EventDispatch.RegisterInterest("OnScore", listener);

		// The int 1200 reaches the method's long parameter.
		EventDispatch.GenerateEvent("OnScore", "alpha", 1200);
		Assert.Equal(1, listener.m_calls);
		Assert.Equal("alpha", listener.m_name);
		Assert.Equal(1200L, listener.m_score);

		// The arguments can also be passed as a single object array.
		EventDispatch.GenerateEvent("OnScore", new object[] { "beta", 5L });
		Assert.Equal(5L, listener.m_score);

		EventDispatch.UnregisterInterest(new[] { "OnScore" }, listener);
		EventDispatch.GenerateEvent("OnScore", "gamma", 7);
		Assert.Equal(2, listener.m_calls);
	}

	[Fact]
	public void DestroyedListenerIsSkippedAndNullArgsMeansNone()
	{
		ListenerBehaviour kept = Add<ListenerBehaviour>();
		ListenerBehaviour gone = Add<ListenerBehaviour>();
		EventDispatch.RegisterInterest(new[] { "OnPing" }, kept);
		EventDispatch.RegisterInterest("OnPing", gone);

		Object.Destroy(gone.gameObject);
		// Unity removes a destroyed object only at the end of the frame, so one frame must pass
		// before the event.
		Frames(1);
		// A null argument list is treated as an event with no arguments.
		EventDispatch.GenerateEvent("OnPing", null);

		Assert.Equal(1, kept.m_calls);
		Assert.Equal(0, gone.m_calls);
	}
}
