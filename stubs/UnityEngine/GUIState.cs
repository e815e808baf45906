// Part of the engine stand-in: the state behind the immediate-mode GUI (recorded controls, queued clicks
// and typing, groups, layout).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Records the controls of a frame's OnGUI passes and answers them from the queued input.</summary>
	internal static class GUIState
	{
		internal static List<GUIControl> s_lastControls = new List<GUIControl>();
		internal static readonly List<string> s_clicks = new List<string>();
		internal static Dictionary<int, string> s_pendingTyping = new Dictionary<int, string>();
		private static Dictionary<int, string> s_typing = new Dictionary<int, string>();
		private static List<GUIControl> s_controls = new List<GUIControl>();
		private static readonly Stack<Vector2> s_groups = new Stack<Vector2>();
		private static int s_fieldIndex;
		private static float s_layoutY;

		/// <summary>Starts the GUI of a frame: the typing queued so far applies to it.</summary>
		internal static void BeginFrame()
		{
			s_controls = new List<GUIControl>();
			s_typing = s_pendingTyping;
			s_pendingTyping = new Dictionary<int, string>();
			s_fieldIndex = 0;
		}

		/// <summary>Starts one component's OnGUI call: no group, layout from the top.</summary>
		internal static void BeginPass()
		{
			s_groups.Clear();
			s_layoutY = 0f;
		}

		internal static void EndFrame()
		{
			s_lastControls = s_controls;
			s_typing = new Dictionary<int, string>();
		}

		internal static void Clear()
		{
			s_lastControls = new List<GUIControl>();
			s_controls = new List<GUIControl>();
			s_clicks.Clear();
			s_pendingTyping = new Dictionary<int, string>();
			s_typing = new Dictionary<int, string>();
			s_groups.Clear();
		}

		internal static void Record(string kind, Rect rect, string text)
		{
			Vector2 offset = s_groups.Count > 0 ? s_groups.Peek() : Vector2.zero;
			s_controls.Add(new GUIControl { Kind = kind, Rect = new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height), Text = text ?? string.Empty });
		}

		/// <summary>Records a button; true when a click was queued for its text (the click is used up).</summary>
		internal static bool Button(Rect rect, string text)
		{
			Record("Button", rect, text);
			return s_clicks.Remove(text);
		}

		/// <summary>Records a text field; returns the text typed into it this frame, or the text it was given.</summary>
		internal static string Field(string kind, Rect rect, string text)
		{
			string typed;
			if (s_typing.TryGetValue(s_fieldIndex++, out typed))
			{
				text = typed;
			}
			Record(kind, rect, text);
			return text;
		}

		internal static void BeginGroup(Rect rect)
		{
			Vector2 offset = s_groups.Count > 0 ? s_groups.Peek() : Vector2.zero;
			s_groups.Push(new Vector2(offset.x + rect.x, offset.y + rect.y));
		}

		internal static void EndGroup()
		{
			s_groups.Pop();
		}

		/// <summary>The next GUILayout rect: full screen width, stacked under the previous one.</summary>
		internal static Rect LayoutRect(GUILayoutOption[] options)
		{
			float height = 20f;
			foreach (GUILayoutOption option in options)
			{
				height = Mathf.Max(height, option.m_minHeight);
			}
			Rect rect = new Rect(0f, s_layoutY, Screen.width, height);
			s_layoutY += height;
			return rect;
		}

		internal static void LayoutSpace(float pixels)
		{
			s_layoutY += pixels;
		}
	}
}
