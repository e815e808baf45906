using System.Collections.Generic;

/// <summary>
/// One character of the player: locked or unlocked, and its skills.
/// </summary>
public class ServerCharacterState
{
	public enum CharacterStatus
	{
		Locked,
		Unlocked,
	}

	public CharacterStatus Status { get; set; }

	public List<ServerSkillData> SkillList { get; set; }

	public ServerCharacterState()
	{
		SkillList = new List<ServerSkillData>();
	}
}
