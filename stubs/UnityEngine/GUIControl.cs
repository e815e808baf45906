// Part of the engine stand-in: a record of one immediate-mode GUI control drawn in a frame, which the host
// prints and the tests read.
namespace UnityEngine
{
	/// <summary>
	/// One drawn control: Kind is "Label", "Box", "Button", "TextField" or "TextArea"; Rect is on the screen
	/// (group offsets applied); Text is the shown text.
	/// </summary>
	public class GUIControl
	{
		public string Kind;
		public Rect Rect;
		public string Text;
	}
}
