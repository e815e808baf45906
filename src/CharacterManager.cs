using Belletra;

/// <summary>
/// The playable characters and the one the player uses, as the server last said.
/// </summary>
public class CharacterManager
{
	/// <summary>
	/// The characters by index, the index of their character id (Constants.MakeId(30, index)).
	/// </summary>
	public enum Type
	{
		Sonic,
		Tails,
		Knuckles,
		Amy,
		Shadow,
		Blaze,
		Silver,
		FiveKnights,
	}

	private static CharacterManager s_singleton = null;
	private static Type s_currentCharacter = Type.Sonic;

	/// <summary>
	/// The character in use.
	/// </summary>
	public static Type CurrentCharacter
	{
		get { return s_currentCharacter; }
	}

	/// <summary>
	/// The one CharacterManager, made on first use.
	/// </summary>
	public static CharacterManager Singleton
	{
		get
		{
			if (s_singleton == null)
			{
				s_singleton = new CharacterManager();
			}
			return s_singleton;
		}
	}

	/// <summary>
	/// Makes the character of that character id (e.g. 300001) the one in use.
	/// </summary>
	public static void SetCurrentCharacterId(int characterId)
	{
		s_currentCharacter = (Type)Constants.GetIdIndex(characterId);
	}

	/// <summary>
	/// Loads what the character in use brings to a run. Its model and assets belong to the
	/// running game, outside these sources, and its skills are read from the player state when
	/// a run's data are made (DataMediator), so nothing is held here.
	/// </summary>
	public void Load()
	{
	}
}
