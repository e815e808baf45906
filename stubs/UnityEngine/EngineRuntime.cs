// Part of the engine stand-in: the engine's main loop. The host and the tests call these entry points
// to run frames, feed input and read what was drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The frame driver. One Frame() is one engine frame: time advances by FixedStep, queued input is applied,
	/// then pending Starts, Update, coroutines, OnGUI, and the destroys of the frame run.
	/// Input: QueueClick and QueueTyping feed the immediate-mode GUI of the next frame, QueueMouse, QueueTouch
	/// and QueueAxis feed Input (one queued entry per frame), QueueKeyboardText types into the open
	/// TouchScreenKeyboard. Resources.Load reads ResourcesPath.
	/// </summary>
	public static class EngineRuntime
	{
		private static readonly List<GameObject> s_objects = new List<GameObject>();
		private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		private static readonly List<Object> s_destroys = new List<Object>();
		private static readonly List<KeyValuePair<Object, double>> s_timedDestroys = new List<KeyValuePair<Object, double>>();
		internal static int s_frame;

		/// <summary>Seconds of one frame (before timeScale).</summary>
		public static float FixedStep { get; set; } = 1f / 30f;

		/// <summary>The folder Resources.Load reads.</summary>
		public static string ResourcesPath { get; set; } = "Resources";

		/// <summary>The GUI controls drawn in the last frame, in draw order.</summary>
		public static IReadOnlyList<GUIControl> LastFrameControls { get { return GUIState.s_lastControls; } }

		/// <summary>Every live object, roots and children.</summary>
		public static IEnumerable<GameObject> AllObjects { get { return s_objects.ToArray(); } }

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			s_frame++;
			Time.unscaledDeltaTime = FixedStep;
			Time.s_realtime += FixedStep;
			Time.deltaTime = FixedStep * Time.timeScale;
			Time.s_time += Time.deltaTime;
			Input.NextFrame();
			TouchScreenKeyboard.NextFrame();

			bool started = true;
			while (started)
			{
				started = false;
				foreach (Behaviour behaviour in LiveBehaviours())
				{
					if (behaviour.m_live && !behaviour.m_started)
					{
						behaviour.m_started = true;
						started = true;
						Messages.Send(behaviour, "Start", null);
					}
				}
			}
			foreach (Behaviour behaviour in LiveBehaviours())
			{
				if (behaviour.m_live && behaviour.m_started)
				{
					Messages.Send(behaviour, "Update", null);
				}
			}

			foreach (Coroutine coroutine in s_coroutines.ToArray())
			{
				if (!coroutine.m_done && coroutine.m_lastFrame != s_frame)
				{
					coroutine.Step();
				}
			}
			s_coroutines.RemoveAll(c => c.m_done);

			GUIState.BeginFrame();
			foreach (Behaviour behaviour in LiveBehaviours())
			{
				if (behaviour.m_live && behaviour.m_started)
				{
					GUIState.BeginPass();
					Messages.Send(behaviour, "OnGUI", null);
				}
			}
			GUIState.EndFrame();

			foreach (KeyValuePair<Object, double> pair in s_timedDestroys.Where(p => p.Value <= Time.s_time).ToArray())
			{
				s_timedDestroys.Remove(pair);
				s_destroys.Add(pair.Key);
			}
			while (s_destroys.Count > 0)
			{
				Object obj = s_destroys[0];
				s_destroys.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		/// <summary>Runs n frames.</summary>
		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Frame();
			}
		}

		/// <summary>
		/// Removes every object at once without callbacks and clears coroutines, pending destroys, time, GUI,
		/// input, keyboard, the in-memory PlayerPrefs and Application.targetFrameRate.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component component in go.m_components)
				{
					component.m_destroyed = true;
				}
			}
			s_objects.Clear();
			s_coroutines.Clear();
			s_destroys.Clear();
			s_timedDestroys.Clear();
			s_frame = 0;
			Time.s_time = 0.0;
			Time.s_realtime = 0.0;
			Time.deltaTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f;
			GUIState.Clear();
			Input.Clear();
			TouchScreenKeyboard.Clear();
			PlayerPrefs.Clear();
			Application.targetFrameRate = -1;
		}

		/// <summary>The next GUI.Button or GUILayout.Button drawn with this text returns true, once.</summary>
		public static void QueueClick(string text)
		{
			GUIState.s_clicks.Add(text);
		}

		/// <summary>
		/// In the next OnGUI pass, the fieldIndex-th text field drawn (0-based, draw order across all
		/// components) returns this text.
		/// </summary>
		public static void QueueTyping(int fieldIndex, string text)
		{
			GUIState.s_pendingTyping[fieldIndex] = text;
		}

		/// <summary>
		/// One frame of mouse input: the pointer at position, button 0 held when down (GetMouseButtonDown or
		/// Up is true in the frame where that changes).
		/// </summary>
		public static void QueueMouse(Vector3 position, bool down)
		{
			Input.s_mouseQueue.Enqueue(new KeyValuePair<Vector3, bool>(position, down));
		}

		/// <summary>One frame with these touches (Input.touchCount, Input.GetTouch); frames without a queued entry have none.</summary>
		public static void QueueTouch(params Vector2[] positions)
		{
			Input.s_touchQueue.Enqueue(positions);
		}

		/// <summary>One frame where Input.GetAxis(axisName) returns value.</summary>
		public static void QueueAxis(string axisName, float value)
		{
			Input.s_axisQueue.Enqueue(new KeyValuePair<string, float>(axisName, value));
		}

		/// <summary>At the next frame the open keyboard's text becomes this text, and it is done.</summary>
		public static void QueueKeyboardText(string text)
		{
			TouchScreenKeyboard.s_queuedText = text;
		}

		/// <summary>Sends OnApplicationPause(paused) to every active, enabled behaviour.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (Behaviour behaviour in LiveBehaviours())
			{
				Messages.Send(behaviour, "OnApplicationPause", paused);
			}
		}

		/// <summary>Sends OnApplicationQuit to every active, enabled behaviour, then writes PlayerPrefs as the engine does on quit.</summary>
		public static void ApplicationQuit()
		{
			foreach (Behaviour behaviour in LiveBehaviours())
			{
				Messages.Send(behaviour, "OnApplicationQuit", null);
			}
			PlayerPrefs.Save();
		}

		internal static void Register(GameObject go)
		{
			s_objects.Add(go);
		}

		/// <summary>Takes an object out of the scene: it becomes an asset (an asset bundle's prefab) that Instantiate copies.</summary>
		internal static void Unregister(GameObject go)
		{
			s_objects.Remove(go);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (delay > 0f)
			{
				s_timedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.s_time + delay));
			}
			else if (!s_destroys.Contains(obj))
			{
				s_destroys.Add(obj);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(owner, routine);
			s_coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		internal static void StopCoroutines(Behaviour owner)
		{
			foreach (Coroutine coroutine in s_coroutines)
			{
				if (ReferenceEquals(coroutine.m_owner, owner))
				{
					coroutine.m_done = true;
				}
			}
		}

		/// <summary>Behaviours of active objects that are enabled and awake, in object then component order.</summary>
		private static List<Behaviour> LiveBehaviours()
		{
			return s_objects.ToArray().SelectMany(go => go.m_components.OfType<Behaviour>()).Where(b => b.m_live).ToList();
		}

		/// <summary>
		/// Destroys now: OnDisable then OnDestroy for a component, or for every component of an object and
		/// of the objects under it.
		/// </summary>
		private static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
			{
				return;
			}
			GameObject root = obj as GameObject;
			List<Component> components = (object)root != null
				? root.Hierarchy().SelectMany(go => go.m_components).ToList()
				: obj is Component ? new List<Component> { (Component)obj } : new List<Component>();
			foreach (Behaviour behaviour in components.OfType<Behaviour>())
			{
				StopCoroutines(behaviour);
				if (behaviour.m_live)
				{
					behaviour.m_live = false;
					Messages.Send(behaviour, "OnDisable", null);
				}
			}
			foreach (Component component in components)
			{
				if (component is Behaviour && ((Behaviour)component).m_awake)
				{
					Messages.Send(component, "OnDestroy", null);
				}
				component.m_destroyed = true;
			}
			obj.m_destroyed = true;
			if ((object)root != null)
			{
				foreach (GameObject go in root.Hierarchy())
				{
					go.m_destroyed = true;
					s_objects.Remove(go);
				}
				root.transform.SetParentRaw(null);
			}
			else if (obj is Component)
			{
				((Component)obj).m_gameObject.m_components.Remove((Component)obj);
			}
		}
	}
}
