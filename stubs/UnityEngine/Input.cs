// Part of the engine stand-in: stands in for the engine's Input (mouse, touches, axes), fed by the input that
// EngineRuntime.QueueMouse, QueueTouch and QueueAxis queue, one entry per frame.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>The input of the current frame.</summary>
	public static class Input
	{
		internal static readonly Queue<KeyValuePair<Vector3, bool>> s_mouseQueue = new Queue<KeyValuePair<Vector3, bool>>();
		internal static readonly Queue<Vector2[]> s_touchQueue = new Queue<Vector2[]>();
		internal static readonly Queue<KeyValuePair<string, float>> s_axisQueue = new Queue<KeyValuePair<string, float>>();
		private static bool s_held;
		private static bool s_down;
		private static bool s_up;
		private static Vector2[] s_touches = new Vector2[0];
		private static KeyValuePair<string, float> s_axis;

		/// <summary>Pointer position in pixels.</summary>
		public static Vector3 mousePosition { get; private set; }

		/// <summary>True in the frame the button went down (button 0 only).</summary>
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_down;
		}

		/// <summary>True in the frame the button went up (button 0 only).</summary>
		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_up;
		}

		/// <summary>The value queued for this axis this frame, else 0.</summary>
		public static float GetAxis(string axisName)
		{
			return s_axis.Key == axisName ? s_axis.Value : 0f;
		}

		public static int touchCount { get { return s_touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return new Touch(s_touches[index]);
		}

		/// <summary>Takes the next queued entry of each kind for the new frame.</summary>
		internal static void NextFrame()
		{
			s_down = false;
			s_up = false;
			if (s_mouseQueue.Count > 0)
			{
				KeyValuePair<Vector3, bool> mouse = s_mouseQueue.Dequeue();
				mousePosition = mouse.Key;
				s_down = mouse.Value && !s_held;
				s_up = !mouse.Value && s_held;
				s_held = mouse.Value;
			}
			s_touches = s_touchQueue.Count > 0 ? s_touchQueue.Dequeue() : new Vector2[0];
			s_axis = s_axisQueue.Count > 0 ? s_axisQueue.Dequeue() : new KeyValuePair<string, float>();
		}

		internal static void Clear()
		{
			s_mouseQueue.Clear();
			s_touchQueue.Clear();
			s_axisQueue.Clear();
			s_held = false;
			s_down = false;
			s_up = false;
			s_touches = new Vector2[0];
			s_axis = new KeyValuePair<string, float>();
			mousePosition = Vector3.zero;
		}
	}

	/// <summary>One finger on the screen.</summary>
	public struct Touch
	{
		internal Touch(Vector2 position)
		{
			this.position = position;
		}

		/// <summary>Position in pixels.</summary>
		public Vector2 position { get; private set; }
	}
}
