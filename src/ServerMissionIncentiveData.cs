/// <summary>
/// Holds one mission reward's item id, count and grade, all zero at first; CopyTo writes each of
/// the three fields into another instance.
/// </summary>
public class ServerMissionIncentiveData
{
	public ServerMissionIncentiveData()
	{
		m_itemId		= 0;
		m_num			= 0;
		m_grade			= 0;
	}

	public void CopyTo(ServerMissionIncentiveData to)
	{
		to.m_itemId		= this.m_itemId;
		to.m_num		= this.m_num;
		to.m_grade		= this.m_grade;
	}

    public int	m_itemId;
    public int	m_num;
    //報酬の種類
    public int	m_grade;
}
