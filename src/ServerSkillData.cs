/// <summary>
/// A skill of a character and its level.
/// </summary>
public class ServerSkillData
{
	public int skillId;
	public int level;
}
