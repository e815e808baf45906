// Running-game stand-in: the generator of the track, which is not in these sources. It holds the
// random source its callers draw from and the springs the run has passed.
/// <summary>
/// Lays out the track of a run.
/// </summary>
public class TrackGenerator
{
	private static TrackGenerator s_instance;

	private readonly System.Random m_random = new System.Random();

	/// <summary>
	/// The one generator, made on first use.
	/// </summary>
	public static TrackGenerator Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new TrackGenerator();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// The random source of the track's choices.
	/// </summary>
	public System.Random Random
	{
		get { return m_random; }
	}

	/// <summary>
	/// Springs passed in the run.
	/// </summary>
	public int SpringCount { get; set; }
}
