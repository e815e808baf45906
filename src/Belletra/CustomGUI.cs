using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// The test screens' controls: labels, buttons, text fields, boxes and groups drawn through GUI.
	/// </summary>
	public static class CustomGUI
	{
		/// <summary>
		/// Draws a text label.
		/// </summary>
		public static void Label(Rect position, string text)
		{
			GUI.Label(position, text);
		}

		/// <summary>
		/// Draws a button; true in the pass where it is clicked.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			return GUI.Button(position, text);
		}

		/// <summary>
		/// Draws a one-line text field and returns its text, as edited.
		/// </summary>
		public static string TextField(Rect position, string text)
		{
			return GUI.TextField(position, text);
		}

		/// <summary>
		/// Draws a box.
		/// </summary>
		public static void Box(Rect position, string text)
		{
			GUI.Box(position, text);
		}

		/// <summary>
		/// Starts a group: the controls up to EndGroup are placed relative to position.
		/// </summary>
		public static void BeginGroup(Rect position)
		{
			GUI.BeginGroup(position);
		}

		/// <summary>
		/// Ends the group that BeginGroup started.
		/// </summary>
		public static void EndGroup()
		{
			GUI.EndGroup();
		}
	}
}
