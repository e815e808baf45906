/*
 * Holds one operator message: its id, title, body, expiry as Unix time, and an attached present.
 */
using System;


/// <summary>
/// 運営メッセージクラス
/// </summary>
public class ServerOperatorMessageEntry
{
	//=========================================================================

	/// <summary>
	/// 初期化
	/// </summary>
	public ServerOperatorMessageEntry()
	{
		m_messageId				= 0;
		m_title					= string.Empty;
		m_content				= string.Empty;
		m_expireTime			= 0;
		// The present object is created here so that CopyTo has an object to write into.
		m_presentState			= new ServerPresentState();
	}

	/// <summary>
	/// コピー.
	/// </summary>
	/// <param name="to"></param>
	public void CopyTo(ServerOperatorMessageEntry to)
	{
		to.m_messageId			= this.m_messageId;
		to.m_title				= this.m_title;
		to.m_content			= this.m_content;
		to.m_expireTime			= this.m_expireTime;
		// The present is copied field by field into the target's own object, while the strings are
		// copied as shared references; the target's m_presentState must not be null.
		this.m_presentState.CopyTo (to.m_presentState);
	}

	//=========================================================================

	public int					m_messageId;		///< メッセージID
	public string				m_title;			///< メッセージタイトル
	public string				m_content;			///< メッセージ内容
	public long					m_expireTime;		///< 有効期限（UNIX時間）
	public ServerPresentState	m_presentState;		///< プレゼント情報
}
