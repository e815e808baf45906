using System;


/// <summary>
/// プレゼント情報クラス
/// </summary>
public class ServerPresentState : ServerItemState
{
	/// <summary>
	/// 初期化.
	/// </summary>
	public ServerPresentState()
	{
		m_additionalInfo1	= 0;
		m_additionalInfo2	= 0;
	}

	/// <summary>
	/// コピー.
	/// </summary>
	/// <param name="to"></param>
	public void CopyTo(ServerPresentState to)
	{
		// Inherited item fields go through the base copy first; only the two extra values are
		// copied here.
		base.CopyTo (to);
		to.m_additionalInfo1 = this.m_additionalInfo1;
		to.m_additionalInfo2 = this.m_additionalInfo2;
	}

	/// <summary>
	/// プレゼントの情報１（プレゼントの種類にあった値が入ってくる）
	/// </summary>
	public int	m_additionalInfo1;
	/// <summary>
	/// プレゼントの情報２
	/// </summary>
	public int	m_additionalInfo2;
}
