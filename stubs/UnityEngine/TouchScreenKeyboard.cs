// Part of the engine stand-in: stands in for the engine's on-screen keyboard, typed into by
// EngineRuntime.QueueKeyboardText.
namespace UnityEngine
{
	/// <summary>Kinds of on-screen keyboard.</summary>
	public enum TouchScreenKeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress,
	}

	/// <summary>An opened on-screen keyboard: its text, and the options it was opened with.</summary>
	public class TouchScreenKeyboard
	{
		private static TouchScreenKeyboard s_open;
		internal static string s_queuedText;

		private TouchScreenKeyboard()
		{
		}

		/// <summary>Opens a keyboard showing text; it becomes the open keyboard.</summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
		{
			s_open = new TouchScreenKeyboard { text = text, type = keyboardType, autocorrection = autocorrection, multiline = multiline, secure = secure, active = true };
			return s_open;
		}

		/// <summary>True while the open keyboard is shown.</summary>
		public static bool visible { get { return s_open != null && s_open.active; } }

		public string text { get; set; }

		/// <summary>Shown; false once done.</summary>
		public bool active { get; set; }

		/// <summary>The user finished typing.</summary>
		public bool done { get; private set; }

		public TouchScreenKeyboardType type { get; private set; }
		public bool autocorrection { get; private set; }
		public bool multiline { get; private set; }
		public bool secure { get; private set; }

		/// <summary>Applies the queued text to the open keyboard, which is then done.</summary>
		internal static void NextFrame()
		{
			if (s_queuedText != null && s_open != null && s_open.active)
			{
				s_open.text = s_queuedText;
				s_open.done = true;
				s_open.active = false;
			}
			s_queuedText = null;
		}

		internal static void Clear()
		{
			s_open = null;
			s_queuedText = null;
		}
	}
}
