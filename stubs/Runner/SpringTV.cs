// Running-game stand-in: the spring screens at the end of a stage, which are not in these
// sources. It names the spring types, the stage numbers of the stage-change table.
/// <summary>
/// A spring screen showing the kind of stage the spring leads to.
/// </summary>
public class SpringTV
{
	public enum Type
	{
		Easy,
		Normal,
		Hard,
	}
}
