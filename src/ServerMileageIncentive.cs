/// <summary>
/// マイレージ 報酬
/// </summary>
public class ServerMileageIncentive : ServerItemState
{
	public ServerMileageIncentive()
	{
		// Distance and level both start at 0.
		m_distance = 0;
		m_level = 0;
	}

	public int	m_distance;
	/// <summary>
	/// 報酬ステージ
	/// </summary>
	public int	m_level;
}
