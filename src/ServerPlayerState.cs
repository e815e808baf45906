using System.Collections.Generic;

/// <summary>
/// The player's state as the server holds it: maps and missions reached, the selected character
/// and title, unread messages and each character's state.
/// </summary>
public class ServerPlayerState
{
	public int m_missionMapId;
	public int m_prevMissionMapId;
	public int m_prevMissionId;
	public int m_selectCharacterId;
	public int m_titleId;
	public int m_numUnreadMessages;

	/// <summary>
	/// One state a character, indexed by CharacterManager.Type.
	/// </summary>
	public List<ServerCharacterState> m_characterStates = new List<ServerCharacterState>();

	public ServerCharacterState CharacterState(CharacterManager.Type type)
	{
		return m_characterStates[(int)type];
	}

	/// <summary>
	/// Copies every value; the character states are shared, not cloned.
	/// </summary>
	public void CopyTo(ServerPlayerState to)
	{
		to.m_missionMapId = m_missionMapId;
		to.m_prevMissionMapId = m_prevMissionMapId;
		to.m_prevMissionId = m_prevMissionId;
		to.m_selectCharacterId = m_selectCharacterId;
		to.m_titleId = m_titleId;
		to.m_numUnreadMessages = m_numUnreadMessages;
		to.m_characterStates = new List<ServerCharacterState>(m_characterStates);
	}

	/// <summary>
	/// Writes the state to the log.
	/// </summary>
	public void Dump()
	{
		UnityEngine.Debug.Log(string.Format("PlayerState map {0} (prev {1}, mission {2}) character {3} title {4} unread {5} characters {6}",
			m_missionMapId, m_prevMissionMapId, m_prevMissionId, m_selectCharacterId, m_titleId, m_numUnreadMessages, m_characterStates.Count));
	}
}
