// Running-game stand-in: the player's tracker along the track, which is not in these sources. It
// holds the state its callers set and read, and raises the player's death when it is forced.
using UnityEngine;

/// <summary>
/// The player on the track: its speed level, invulnerability, spring jump and dive.
/// </summary>
public class SonicSplineTracker : MonoBehaviour
{
	/// <summary>
	/// How the player handles: its speed level.
	/// </summary>
	public class SonicHandling
	{
		public int SpeedLevel { get; set; }
	}

	private static SonicSplineTracker s_tracker;

	private readonly SonicHandling m_handling = new SonicHandling();

	/// <summary>
	/// The player's tracker; null until one wakes.
	/// </summary>
	public static SonicSplineTracker Tracker
	{
		get { return s_tracker; }
	}

	public SonicHandling Handling
	{
		get { return m_handling; }
	}

	public bool Invulnerable { get; set; }

	public bool IsSpringJumping { get; private set; }

	public bool IsDiving { get; private set; }

	void Awake()
	{
		s_tracker = this;
	}

	/// <summary>
	/// Starts a spring jump where the player is.
	/// </summary>
	public void ForceSpring()
	{
		IsSpringJumping = true;
	}

	/// <summary>
	/// Kills the player; listeners of "OnSonicDeath" hear it.
	/// </summary>
	public void ForceDeath()
	{
		EventDispatch.GenerateEvent("OnSonicDeath");
	}

	public void Dive()
	{
		IsDiving = true;
	}
}
