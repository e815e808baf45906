/*
 * Fills a multiplayer status panel with localized text. The first Setting overload unpacks a
 * ServerHirobaData record, converts its end time to local time and passes its fields to the second
 * overload. The second writes text only into the labels that are assigned. One StringBuilder is
 * reused, and it is cleared before each label is built. Each reward has a line object whose
 * visibility follows that reward's received flag.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// マルチプレイステータス
/// </summary>
public class MenuMultiplayStatus : MonoBehaviour
{
	[SerializeField] UILabel m_typeText = null;
	[SerializeField] UILabel m_periodText = null;
	[SerializeField] UILabel m_topIncentiveText = null;
	[SerializeField] UILabel m_joinIncentiveText = null;
	[SerializeField] GameObject m_topIncentiveLine = null;
	[SerializeField] GameObject m_joinIncentiveLine = null;

	/// <summary>
	/// Reused across all sections and calls. Each section resets Length to 0 first, so it starts
	/// from an empty buffer.
	/// </summary>
	StringBuilder m_stringWork = new StringBuilder(128);

    /// <summary>
    /// 設定
    /// </summary>
	public void Setting( ServerHirobaData hirobaData ) {
		DateTime time = Belletra.Utility.GetLocalDateTime(hirobaData.hirobaEndDt);
		Setting( hirobaData.ruleId, hirobaData.dailyFlg, 
		         hirobaData.incentiveDataRanking.m_itemId, hirobaData.incentiveDataRanking.m_num, hirobaData.IsGetIncentiveRanking,
		         hirobaData.incentiveData.m_itemId, hirobaData.incentiveData.m_num, hirobaData.IsGetIncentive, time );
	}

	/// <summary>
	/// 設定
	/// </summary>
	public void Setting( int type, int hirobaType , int topItemId, int topItemCount, bool isTopItemGet, int joinItemId, int joinItemCount, bool isJoinItemGet, DateTime period ) {
		// タイプ名設定
		if(m_typeText != null) {
			// The rule type maps to an offset that becomes a two-digit key suffix; for example,
			// offset 3 gives the key MULTIPLAY_TYPE_03.
			int offset = Belletra.Constants.Multiplay.GetTextOffset(type);
			m_stringWork.Length = 0;
			m_stringWork.Append("MULTIPLAY_TYPE_" + offset.ToString("00"));
			m_typeText.text = LanguageStrings.First.GetString(m_stringWork.ToString());
		}
		// 開催期間
		if(m_periodText != null) {
			m_stringWork.Length = 0;
			m_stringWork.AppendFormat(LanguageStrings.First.GetString("EVENT_PERIOD"), period.ToString("yyyy/MM/dd HH:mm"));
			m_periodText.text = m_stringWork.ToString();
		}
		// 上位報酬
		if(m_topIncentiveText != null) {
			m_stringWork.Length = 0;
			// hirobaType is dailyFlg when called through the first overload: 0 picks the plain
			// heading and any other value picks the daily heading.
			if(hirobaType == 0) {
				m_stringWork.Append(LanguageStrings.First.GetString("MULTIPLAY_INCENTIVE"));
			} else {
				m_stringWork.Append(LanguageStrings.First.GetString("MULTIPLAY_INCENTIVE2"));	//デイリーは※をつける
			}
			// The content format gets the item name looked up by id and the count, and it is
			// appended after the heading.
			m_stringWork.AppendFormat(LanguageStrings.First.GetString("MULTIPLAY_INCENTIVE_CONTENT"), Belletra.DataMediator.GetNameById(topItemId), topItemCount);
			m_topIncentiveText.text = m_stringWork.ToString();
		}
		if(m_topIncentiveLine != null) {
			// The line is shown when the top reward has been received and hidden otherwise.
			m_topIncentiveLine.SetActive(isTopItemGet);
		}
		// 参加報酬
		if(m_joinIncentiveText != null) {
			m_stringWork.Length = 0;
			m_stringWork.Append(LanguageStrings.First.GetString("MULTIPLAY_JOIN_INCENTIVE"));
			m_stringWork.AppendFormat(LanguageStrings.First.GetString("MULTIPLAY_INCENTIVE_CONTENT"), Belletra.DataMediator.GetNameById(joinItemId), joinItemCount);
			m_joinIncentiveText.text = m_stringWork.ToString();
		}
		if(m_joinIncentiveLine != null) {
			m_joinIncentiveLine.SetActive(isJoinItemGet);
		}
	}

}
