/*
 * Stores notices whose id is one of the reserved ids below, keyed by that id, so other code can
 * look up their message text. ServerNoticeInfo.Process offers each fetched notice to Add, and a
 * true result means the notice was kept here and left out of the general list.
 */
using System.Collections.Generic;


public class ServerNoticeMessage
{
	//キャンペーン表示位置
	public const int CAMPAIGN_MESSAGE_ID = 100000;

	//大プライズの色変えメッセージ
	public const int SPIN_GUID_MESSAGE_ID = 110000;

	//ちゃおの大プライズの色変えメッセージID
	public const int CHAO_SPIN_GUID_MESSAGE_ID = 120000;

	//ちゃお挑戦用スピンのバッジ用
	public const int CHAO_SPIN_NORMAL_BADGE_MESSAGE_ID = 121000;
	public const int CHAO_SPIN_RSR_BADGE_MESSAGE_ID = 121001;

	//ちゃお挑戦用スピンのガチャ注意書き
	public const int CHAO_SPIN_NORMAL_NOTE_MESSAGE_ID = 122000;
	public const int CHAO_SPIN_SPECIAL_NOTE_MESSAGE_ID = 122001;

	//マイレージゲートの色変えメッセージID
	public const int MILEAGE_GUID_MESSAGE_ID = 130000;

	//ちゃおトークンの注意書き
	public const int CHAO_TOKEN_NOTE_MESSAGE_ID = 140000;

	public ServerNoticeMessage()
	{
		m_dic = new Dictionary<int, Belletra.NetNoticeItem>();
	}

	public bool Add(int id, Belletra.NetNoticeItem info)
	{
		// A repeated id replaces the earlier notice, so the last one offered wins.
		if (m_dic.ContainsKey(id))
		{
			m_dic[id] = info;
		}
		else
		{
			m_dic.Add(id, info);
		}
		// Always reports success, because storing under an explicit id cannot be refused.
		return true;
	}

	public bool Add(Belletra.NetNoticeItem info)
	{
		// Each case passes the matching constant, which equals info.Id; any other id is refused
		// with false and is not stored.
		switch (info.Id)
		{
		case CAMPAIGN_MESSAGE_ID: return Add(CAMPAIGN_MESSAGE_ID, info);
		case SPIN_GUID_MESSAGE_ID: return Add(SPIN_GUID_MESSAGE_ID, info);
		case CHAO_SPIN_GUID_MESSAGE_ID: return Add(CHAO_SPIN_GUID_MESSAGE_ID, info);

		case CHAO_SPIN_NORMAL_BADGE_MESSAGE_ID: return Add(CHAO_SPIN_NORMAL_BADGE_MESSAGE_ID, info);
		case CHAO_SPIN_RSR_BADGE_MESSAGE_ID: return Add(CHAO_SPIN_RSR_BADGE_MESSAGE_ID, info);
		case CHAO_SPIN_NORMAL_NOTE_MESSAGE_ID: return Add(CHAO_SPIN_NORMAL_NOTE_MESSAGE_ID, info);
		case CHAO_SPIN_SPECIAL_NOTE_MESSAGE_ID: return Add(CHAO_SPIN_SPECIAL_NOTE_MESSAGE_ID, info);

		case MILEAGE_GUID_MESSAGE_ID: return Add(MILEAGE_GUID_MESSAGE_ID, info);

		case CHAO_TOKEN_NOTE_MESSAGE_ID: return Add(CHAO_TOKEN_NOTE_MESSAGE_ID, info);

		}
		return false;
	}

	public string GetMessage(int id)
	{
		Belletra.NetNoticeItem value = null;
		if (m_dic.TryGetValue(id, out value))
		{
			return value.Message;
		}
		// An id with no stored notice gives an empty string rather than null.
		return string.Empty;
	}

	Dictionary<int, Belletra.NetNoticeItem> m_dic;
}
