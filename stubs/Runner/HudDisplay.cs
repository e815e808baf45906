// Running-game stand-in: the HUD's visibility control, which is not in these sources. It names
// the type of the visibility state that "OnHudVisibility" carries.
/// <summary>
/// Shows and hides the run's HUD.
/// </summary>
public class HudDisplay
{
	/// <summary>
	/// Why the HUD is shown or hidden; no value is named by these sources.
	/// </summary>
	public enum VisibilityState
	{
	}
}
