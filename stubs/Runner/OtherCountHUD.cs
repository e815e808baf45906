// Running-game stand-in: the HUD counter of other things than rings, which is not in these
// sources. It names what it can count; its slots are set by "OnInitOtherCountHUD".
/// <summary>
/// A HUD counter of orbs, enemies, crabs or spikes.
/// </summary>
public class OtherCountHUD
{
	public enum emType
	{
		Orb,
		Enemy,
		Crabmeat,
		Spikes,
	}
}
