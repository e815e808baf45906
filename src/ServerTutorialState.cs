using System.Collections.Generic;

/// <summary>
/// The tutorials the server knows for the player, each done or not.
/// </summary>
public class ServerTutorialState
{
	private List<ServerTutorialData> m_tutorials = new List<ServerTutorialData>();

	public void Clear()
	{
		m_tutorials.Clear();
	}

	public void Add(ServerTutorialData data)
	{
		m_tutorials.Add(data);
	}

	/// <summary>
	/// True when the tutorial is done, or is not in the list (nothing to show).
	/// </summary>
	public bool IsComplete(int tutorialId)
	{
		ServerTutorialData data = m_tutorials.Find(t => t.id == tutorialId);
		return data == null || data.isComplete;
	}

	/// <summary>
	/// Marks a tutorial of the list done.
	/// </summary>
	public void Complete(int tutorialId)
	{
		foreach (ServerTutorialData data in m_tutorials)
		{
			if (data.id == tutorialId)
			{
				data.isComplete = true;
			}
		}
	}
}
