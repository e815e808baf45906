/*
 * Fetches notices from the server, keeps the ones inside their display period sorted by priority,
 * and records on the device which notices the player has seen. Process runs as a coroutine: it
 * waits for the request, clears the shared instance held by ServerInterface.NoticeInfo, hands
 * reserved ids to ServerInterface.NoticeMessage and lists the rest, then raises the success or
 * failure event. Seen-state lives in PlayerPrefs under per-notice keys, a date stamp and a
 * do-not-show flag, which IsChecked reads and SaveChecked writes. A game reset clears the fetched
 * list but not the saved keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Belletra API モデルを利用。
/// </summary>
public class ServerNoticeInfo
{
    /// <summary>「ServerGetNoticeInfo_Succeeded」成功時の処理。</summary>
    private const string SuccessEvent = "ServerGetNoticeInfo_Succeeded";

    /// <summary>「ServerGetNoticeInfo_Failed」失敗時の処理。</summary>
    private const string FailEvent = "ServerGetNoticeInfo_Failed";

    /// <summary>「お知らせ情報が取得済みかどうか」管理。</summary>
    private bool m_isGetNoticeInfo;

    /// <summary>「Belletra.NetNoticeItem」お知らせ情報を管理。</summary>
    private List<Belletra.NetNoticeItem> m_noticeItems;

    /// <summary>
    /// 初期化ハンドラ。
    /// </summary>
    public ServerNoticeInfo()
    {
        // The list exists from construction, so counts and index lookups work before any fetch.
        m_noticeItems = new List<Belletra.NetNoticeItem>();

        // イベントを登録。
        EventDispatch.RegisterInterest(SuccessEvent, this);
        // Subscribes this object to the two result events that Process raises and to the game
        // reset event.
        EventDispatch.RegisterInterest(FailEvent, this);
        EventDispatch.RegisterInterest("OnGameReset", this);
    }

    /// <summary>
    /// 未チェック項目が存在するかを取得。
    /// </summary>
    /// <returns>true:全て表示済み、false:未表示の項目が存在する。</returns>
    public bool IsAllChecked()
    {
        // お知らせ情報が未取得の場合、未チェック項目ありとする。
        if (!m_isGetNoticeInfo)
        {
            // Before a successful fetch the answer is false even when there are no notices, so an
            // unfetched state always reads as having unchecked items.
            return false;
        }

        // 取得したお知らせ情報を参照し、全てのお知らせが確認済みの場合、チェック済みとする。
        bool result = true;
        int count = m_noticeItems.Count;
        for (int i = 0; i < count; i++)
        {
            // Every item is checked rather than stopping at the first false; an empty fetched list
            // gives true.
            result &= IsChecked(m_noticeItems[i]);
        }

        // 結果を返却。
        return result;
    }

    /// <summary>
    /// 現在時間を基に確認状態を取得。
    /// </summary>
    /// <param name="item">対象のお知らせ情報。</param>
    /// <returns>true:確認済み、false:未確認。</returns>
    public bool IsChecked(Belletra.NetNoticeItem item)
    {
        bool result = true;

        // 表示条件を取得。
        string value = string.Empty;

        // 今後表示しない設定の場合は、常に確認済みとする。
        value = PlayerPrefs.GetString(MakeKey(item, "Show"));
        // A stored "1" under the Show key means the player chose not to see this notice again, and
        // that choice overrides the display rule below.
        if (value == "1")
        {
            return result;
        }
        
        // 表示条件を取得。
        string strInitValue = "0";
        // A missing Date key reads as "0", meaning the notice has never been seen.
        value = PlayerPrefs.GetString(MakeKey(item, "Date"), strInitValue);

        // "毎日1回"表示する場合の判定。
        if (item.IsEveryDay())
        {
            // 記録がない場合は未確認とする。
            if (value == "0")
            {
                result = false;
            }
            else
            {
                // 記録日付と現在日付が一致していなければ未確認とする。
                DateTime dt = Belletra.Utility.GetLocalDateTime(long.Parse(value));
                // The stored Unix time and the current time are both turned into local dates. The
                // notice counts as seen only when day, month and year all match, so a notice seen
                // at 23:59 shows again after midnight.
                DateTime dtNow = Belletra.Utility.GetLocalDateTime(Belletra.Utility.GetCurrentUnixTime());

                // 表示判定。
                if (dt.Day != dtNow.Day)
                {
                    result = false;
                }
                if (dt.Month != dtNow.Month)
                {
                    result = false;
                }
                if (dt.Year != dtNow.Year)
                {
                    result = false;
                }
            }
        }
        // "1回のみ"表示する場合の判定。
        else if (item.IsOnce())
        {
            // まだ1度も表示されていない場合は未確認とする。
            if (value == "0")
            {
                // For once-only notices, any stored date counts as seen, however old it is.
                result = false;
            }
            // 1度でも表示されていたら、確認済みとする。
            else
            {
                result = true;
            }
        }
        // "随時"表示する場合は常に未確認扱い。
        else
        {
            // Notices that are neither daily nor once-only never count as seen, so IsAllChecked
            // stays false while one of them is listed, unless its Show flag is set.
            result = false;
        }

        return result;
    }

    /// <summary>
    /// お知らせの表示状態を時間を含めて記録する。
    /// </summary>
    /// <param name="item">対象のお知らせ情報。</param>
    /// <param name="isNotShow">次からは表示しないか。</param>
    public void SaveChecked(Belletra.NetNoticeItem item, bool isNotShow)
    {
        if (item != null)
        {
            // The stamp is the current Unix time as a decimal string, the form IsChecked parses
            // back.
            long t = Belletra.Utility.GetCurrentUnixTime();
            PlayerPrefs.SetString(MakeKey(item, "Date"), t.ToString());
            // The date is saved first; SaveNotShowFlag then writes the Show key.
            PlayerPrefs.Save();

            // "次からは表示しない"の表示フラグを保存。
            SaveNotShowFlag(item, isNotShow);
        }
    }

    /// <summary>
    /// アイテム情報をリセットする。
    /// </summary>
    /// <param name="item">対象のお知らせ情報。</param>
    private void ResetChecked(Belletra.NetNoticeItem item)
    {
        if (item != null)
        {
            // Deleting both keys returns the notice to the never-seen state that IsChecked reports
            // as unchecked.
            PlayerPrefs.DeleteKey(MakeKey(item, "Date"));
            ResetNotShowFlag(item);
        }
    }

    private void SaveNotShowFlag(Belletra.NetNoticeItem item, bool isNotShow)
    {
        if (item != null)
        {
            if(isNotShow)
            {
                PlayerPrefs.SetString(MakeKey(item, "Show"), "1");
                PlayerPrefs.Save();
            }
            else
            {
                // Clearing writes an empty string instead of deleting the key; IsChecked treats
                // only "1" as do-not-show, so the two have the same effect.
                PlayerPrefs.SetString(MakeKey(item, "Show"), string.Empty);
                PlayerPrefs.Save();
            }
        }
    }

    private void ResetNotShowFlag(Belletra.NetNoticeItem item)
    {
        if (item != null)
        {
            PlayerPrefs.DeleteKey(MakeKey(item, "Show"));
        }
    }

    /// <summary>
    /// 値キー作成。
    /// </summary>
    /// <param name="item">対象のお知らせ情報。</param>
    /// <returns>お知らせ情報からユニークキーを生成して返却。</returns>
    private string MakeKey(Belletra.NetNoticeItem item, string key)
    {
        // The Id is padded to eight digits, so id 42 with key "Date" gives "Notice_Date_00000042".
        string str = "Notice_" + key + "_" + item.Id.ToString("d8");
        return str;
    }

    /// <summary>
    /// お知らせ情報の件数を取得。
    /// </summary>
    /// <returns>お知らせ情報の件数。</returns>
    public int GetInfoCount()
    {
        return this.m_noticeItems.Count;
    }

    /// <summary>
    /// お知らせ情報を取得。
    /// </summary>
    /// <returns>インデックスを指定してお知らせ情報を参照する。</returns>
    public Belletra.NetNoticeItem GetInfo(int index)
    {
        Belletra.NetNoticeItem item = null;
        // An index at or past Count gives null instead of throwing.
        if (this.m_noticeItems.Count > index)
        {
            item = this.m_noticeItems[index];
        }
        return item;
    }

    /// <summary>
    /// リスト情報クリア。
    /// </summary>
    public void Clear()
    {
        this.m_noticeItems.Clear();
        // Resetting the flag makes IsAllChecked report unchecked items until the next successful
        // fetch.
        this.m_isGetNoticeInfo = false;
    }

    /// <summary>
    /// サーバリクエスト処理。
    /// </summary>
    public static IEnumerator Process()
    {
        // Process is static and works on the shared instance from ServerInterface, not on an
        // object passed in by the caller.
        ServerNoticeInfo instance = ServerInterface.NoticeInfo;

        // リクエスト生成。
        Belletra.NetServerGetNoticeInfo net = new Belletra.NetServerGetNoticeInfo();
        net.Request();

        // 実行待ち
        while (net.IsExecuting())
        {
            // Waits one frame per poll. The old list is cleared only after the request ends, so a
            // failed fetch leaves the list empty and marked as unfetched.
            yield return null;
        }

        // 保持しているデータをクリア。
        instance.Clear();

        // 取得成功。
        if (net.IsSucceeded())
        {
            // お知らせ情報が取得できたことを記録。
            instance.m_isGetNoticeInfo = true;

            // Only notices whose start and end times bracket the current server time are kept.
            int infoCount = net.GetInfoCount();
            for (int i = 0; i < infoCount; i++)
            {
                Belletra.NetNoticeItem item = net.GetInfo(i);

                // 掲載期間内のお知らせのみ対象とする。
                if (Belletra.Utility.IsServerTimeWithinPeriod(item.Start, item.End))
                {
                    // 特定IDのメッセージは別管理とし、一覧には追加しない。
                    if (ServerInterface.NoticeMessage.Add(item))
                    {
                        // NoticeMessage.Add returns true for the reserved ids it stores, which
                        // keeps those items out of this list.
                        continue;
                    }

                    // お知らせ情報リストに追加。
                    instance.m_noticeItems.Add(item);
                }
            }

            // 優先度の順にソートする。
            instance.m_noticeItems.Sort(
                (a, b) =>
                {
                    // Subtracting priorities sorts in ascending order, so the lowest Priority
                    // value comes first; List.Sort is not stable, so items with equal priority may
                    // be reordered.
                    return a.Priority - b.Priority;
                }
            );
            // The success event fires only after the list has been filled and sorted.
            EventDispatch.GenerateEvent(SuccessEvent);
        }
        // 取得失敗。
        else
        {
            // 失敗をコールバック。
            EventDispatch.GenerateEvent(FailEvent, net.resultStCd);
        }
    }

    /// <summary>取得に成功した場合の処理。</summary>
    private void Event_ServerGetNoticeInfo_Succeeded()
    {
        //お知らせ情報リストを受け取ったら、ランディングページに飛ぶ。
        MenuStack.MoveToLandingPage();
    }

    /// <summary>取得に失敗した場合の処理。</summary>
    /// <param name="statusCode">ステータスコード。</param>
    private void Event_ServerGetNoticeInfo_Failed(ServerInterface.StatusCode statusCode)
    {
    }

    /// <summary>ゲームリセット</summary>
    private void Event_OnGameReset()
    {
        //データを保持しているため、クリアする
        ServerNoticeInfo instance = ServerInterface.NoticeInfo;
        // Clears the shared instance rather than this object. Only the list and the flag are
        // reset; the PlayerPrefs keys stay.
        instance.m_isGetNoticeInfo = false;
        instance.m_noticeItems.Clear();
    }
}
