// Running-game stand-in: the rings of a run, which are not in these sources. It holds the counts
// the running game keeps and the result window reads.
/// <summary>
/// The rings picked up and held in the run under way.
/// </summary>
public static class RingStorage
{
	/// <summary>
	/// The rings held, as the HUD shows them.
	/// </summary>
	public static int HeldRingsView { get; set; }

	/// <summary>
	/// The rings held when the run ended.
	/// </summary>
	public static int RunFinalHeldRings { get; set; }

	/// <summary>
	/// Every ring picked up in the run, lost ones too.
	/// </summary>
	public static int AllPickupRing { get; set; }

	/// <summary>
	/// The rings added at the end of a run; the stand-in's runs earn none.
	/// </summary>
	public static int GetBonusRings()
	{
		return 0;
	}
}
