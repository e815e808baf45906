// NGUI stand-in: the root of a UI, which scales it to a fixed virtual screen height.
/// <summary>
/// The UI's root: manualHeight is the height in virtual pixels the screen is drawn as.
/// </summary>
public class UIRoot : UnityEngine.MonoBehaviour
{
	public int manualHeight = 720;
}
