// Running-game stand-in: the track, which is not in these sources. It names its lanes.
/// <summary>
/// The track the player runs on, in lanes.
/// </summary>
public class Track
{
	public enum Lane
	{
		Left,
		Middle,
		Right,
	}

	public static int LaneCount
	{
		get { return System.Enum.GetValues(typeof(Lane)).Length; }
	}
}
