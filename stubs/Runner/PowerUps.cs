// Running-game stand-in: the power-ups of a run, which are not in these sources. It holds the
// power-ups active in the run and their parameters.
using System.Collections.Generic;

/// <summary>
/// The power-ups (items) in effect in the run under way.
/// </summary>
public static class PowerUps
{
	public enum Type
	{
		ExtendTime,
		ExtendDistance,
	}

	private static readonly Dictionary<Type, float> s_active = new Dictionary<Type, float>();

	/// <summary>
	/// The active power-ups, each with its parameter (seconds or metres added).
	/// </summary>
	public static Dictionary<Type, float> Active
	{
		get { return s_active; }
	}

	public static bool IsActive(Type type)
	{
		return s_active.ContainsKey(type);
	}

	/// <summary>
	/// The parameter of an active power-up; 0 for one that is not active.
	/// </summary>
	public static float GetParameter(Type type)
	{
		float parameter;
		s_active.TryGetValue(type, out parameter);
		return parameter;
	}
}
