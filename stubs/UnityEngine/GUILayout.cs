// Part of the engine stand-in: stands in for the engine's automatic-layout GUI (UnityEngine.GUILayout).
namespace UnityEngine
{
	/// <summary>Controls stacked top to bottom, full width, at least 20 pixels high (or their MinHeight).</summary>
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUIState.Record("Label", GUIState.LayoutRect(options), text);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUIState.Button(GUIState.LayoutRect(options), text);
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			return GUIState.Field("TextField", GUIState.LayoutRect(options), text);
		}

		/// <summary>Empty space of that many pixels.</summary>
		public static void Space(float pixels)
		{
			GUIState.LayoutSpace(pixels);
		}

		public static GUILayoutOption MinHeight(float minHeight)
		{
			return new GUILayoutOption(minHeight);
		}
	}
}
