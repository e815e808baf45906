// Part of the engine stand-in: stands in for the engine's immediate-mode GUI (UnityEngine.GUI).
namespace UnityEngine
{
	/// <summary>Controls drawn from OnGUI at fixed rects; each is recorded for the frame (EngineRuntime.LastFrameControls).</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
			GUIState.Record("Label", position, text);
		}

		public static void Box(Rect position, string text)
		{
			GUIState.Record("Box", position, text);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			GUIState.Record("Box", position, text);
		}

		/// <summary>True in the pass where a click queued for this text is used.</summary>
		public static bool Button(Rect position, string text)
		{
			return GUIState.Button(position, text);
		}

		/// <summary>Returns the text, or the text typed into this field.</summary>
		public static string TextField(Rect position, string text)
		{
			return GUIState.Field("TextField", position, text);
		}

		public static string TextArea(Rect position, string text)
		{
			return GUIState.Field("TextArea", position, text);
		}

		/// <summary>Controls up to EndGroup are placed relative to position.</summary>
		public static void BeginGroup(Rect position)
		{
			GUIState.BeginGroup(position);
		}

		public static void EndGroup()
		{
			GUIState.EndGroup();
		}
	}
}
