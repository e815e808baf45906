// Running-game stand-in: the player's controller, which is not in these sources. It reads the
// player's swipes from the engine's input axes ("Horizontal", "Vertical") and holds the limits
// its callers put on them.
using UnityEngine;

/// <summary>
/// The player's input, with the kinds of input that are locked.
/// </summary>
public class SonicController : MonoBehaviour
{
	/// <summary>
	/// Kinds of input, as flags.
	/// </summary>
	[System.Flags]
	public enum Type
	{
		None = 0,
		Left = 1,
		Right = 2,
		Up = 4,
		Down = 8,
		All = Left | Right | Up | Down,
	}

	private Type m_limit = Type.None;

	/// <summary>
	/// Locks every kind of input but that one.
	/// </summary>
	public void SetAllow(Type type)
	{
		m_limit = Type.All & ~type;
	}

	/// <summary>
	/// Locks that kind of input too.
	/// </summary>
	public void AddLimit(Type type)
	{
		m_limit |= type;
	}

	public void ClearLimit()
	{
		m_limit = Type.None;
	}

	/// <summary>
	/// The player made an unlocked input of that kind this frame.
	/// </summary>
	public bool isControl(Type type)
	{
		Type input = Type.None;
		float horizontal = Input.GetAxis("Horizontal");
		float vertical = Input.GetAxis("Vertical");
		if (horizontal != 0f)
		{
			input |= (horizontal < 0f) ? Type.Left : Type.Right;
		}
		if (vertical != 0f)
		{
			input |= (vertical > 0f) ? Type.Up : Type.Down;
		}
		return (input & type & ~m_limit) != Type.None;
	}
}
