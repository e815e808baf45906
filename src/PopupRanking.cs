/// <summary>
/// A ranking result: the room or board name, the rank, the score (or a time) and the reward
/// count, closed with OK.
/// </summary>
public class PopupRanking : PopupBase
{
	UILabel m_name;
	UILabel m_rank;
	UILabel m_score;
	UILabel m_count;

	protected override void Build()
	{
		m_name = AddLabel();
		m_rank = AddLabel();
		m_score = AddLabel();
		m_count = AddLabel();
		AddButton("OK", "OnOkButton");
	}

	protected override void Clear()
	{
		m_name.text = string.Empty;
		m_rank.text = string.Empty;
		m_count.text = string.Empty;
	}

	public void SetContent(int rank, int score)
	{
		m_rank.text = rank.ToString();
		m_score.text = LanguageUtils.FormatNumber(score);
	}

	public void SetContent(string name, int grade, int score, int itemId, int numItem)
	{
		SetContentJoin(name, score, itemId, numItem);
		m_rank.text = grade.ToString();
	}

	public void SetContentTime(string name, int grade, int timeMs, int itemId, int numItem)
	{
		SetContentJoinTime(name, timeMs, itemId, numItem);
		m_rank.text = grade.ToString();
	}

	/// <summary>
	/// The reward for joining: no rank.
	/// </summary>
	public void SetContentJoin(string name, int score, int itemId, int numItem)
	{
		m_name.text = name;
		m_score.text = LanguageUtils.FormatNumber(score);
		m_count.text = LanguageUtils.FormatNumber(numItem);
	}

	/// <summary>
	/// As SetContentJoin with a time in milliseconds, shown as m:ss.cc.
	/// </summary>
	public void SetContentJoinTime(string name, int timeMs, int itemId, int numItem)
	{
		SetContentJoin(name, 0, itemId, numItem);
		m_score.text = string.Format("{0}:{1:00}.{2:00}", timeMs / 60000, timeMs / 1000 % 60, timeMs / 10 % 100);
	}

	void OnOkButton()
	{
		if (IsShown)
		{
			Close();
		}
	}
}
