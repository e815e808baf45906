/*
 * Drives one step of a menu tutorial and chains to the step after it. StartTutorial can ask
 * MenuTutorialSystem for a popup, shows the step's objects, blocks the listed buttons and hooks
 * click messages onto the clear buttons. A click on a clear button calls EndTutorial, and so does
 * the popup callback when there are no clear buttons. EndTutorial undoes the display, records the
 * step and raises a server event when m_isRequest is set, then starts m_nextTutorial a frame
 * later. Static state shared by all instances holds the steps ended in this session and a play
 * count, and Check reads both to decide whether a step should run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static Belletra.Constants;

/// <summary>
/// チュートリアル制御
/// </summary>
public class MenuTutorialControler : MonoBehaviour
{
    [SerializeField] private Tutorial.emId m_tutorialId;
    [SerializeField] private GameObject[] m_enableObject;
    [SerializeField] private GameObject[] m_disableObject;
    /// <summary>
    /// Blockers that are set Blocked while the step runs and released when it ends or the game
    /// resets.
    /// </summary>
    [SerializeField] private List<GuiButtonBlocker> m_disableButton;
    /// <summary>
    /// Buttons whose click ends the step; when the list is empty, the popup callback ends it
    /// instead.
    /// </summary>
    [SerializeField] private List<GameObject> m_clearButton;
    [SerializeField] private MenuTutorialControler m_nextTutorial;
    /// <summary>
    /// Optional per-frame callback set through updater; it only runs while this object is active.
    /// </summary>
    private System.Action m_updater;
    private List<UIButtonMessage> m_buttonMessage = new List<UIButtonMessage>();
    /// <summary>
    /// When false, EndTutorial neither records the step in s_endTutorial nor sends the completion
    /// event.
    /// </summary>
    [SerializeField] private bool m_isRequest = true;
    private Action m_action;
    /// <summary>
    /// Makes a second StartTutorial a no-op, and makes EndTutorial a no-op unless a start came
    /// first.
    /// </summary>
    private bool m_isStart;

    /// <summary>
    /// Shared by every instance: ids ended in this session, for which Check returns false whatever
    /// IsDone reports.
    /// </summary>
    private static List<Tutorial.emId> s_endTutorial = new List<Tutorial.emId>(8);
    /// <summary>
    /// Raised by AddPlayCount and read only for step _1, which Check allows only while the count is
    /// zero or less.
    /// </summary>
    private static int s_playCount = 0;

    // Tutorial ID
    public Tutorial.emId tutorialId { get { return m_tutorialId; } }
    public int tutorialIndex { get { return (int)m_tutorialId; } }

    public List<GuiButtonBlocker> disableButton { get { return m_disableButton; } }

    public List<GameObject> clearButton { get { return m_clearButton; } }

    public Action updater { set { m_updater = value; } }

    /// <summary>
    /// 開始
    /// </summary>
    void OnEnable()
    {
        // Subscribes to OnGameReset; Event_OnGameReset holds the matching reset steps.
        EventDispatch.RegisterInterest("OnGameReset", this);
    }

    /// <summary>
    /// 非表示
    /// </summary>
    void OnDisable()
    {
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        if (m_updater != null)
        {
            m_updater();
        }
    }

    /// <summary>
    /// ゲームリセット
    /// </summary>
    private void Event_OnGameReset()
    {
        // Returns the step to idle as EndTutorial does, but without recording it or starting the
        // next step; only the next step's object is reactivated.
        SetVisible(false);
        SetBlockButton(true);
        ClearTrigger();
        if (m_nextTutorial != null)
        {
            m_nextTutorial.gameObject.SetActive(true);
        }

        m_isStart = false;
    }

    public void StartTutorial()
    {
        StartTutorial(null);
    }

    public void StartTutorial(Action action)
    {
        StartTutorial(action, true);
    }

    /// <summary>
    /// チュートリアルを開始
    /// </summary>
    public void StartTutorial(Action action, bool showPopup)
    {
        // A start while already running is ignored, so the action from the first start is kept.
        if (m_isStart)
        {
            return;
        }

        // ポップアップ表示
        if (showPopup)
        {
            // The callback ends the step only when there are no clear buttons. It reads m_action,
            // assigned below, rather than the parameter, and clears it so the action runs once.
            MenuTutorialSystem.Instance.StartTutorial(m_tutorialId, () =>
            {
                if (m_clearButton.Count <= 0)
                {
                    EndTutorial();
                }

                // Action
                if (m_action != null)
                {
                    m_action();
                    m_action = null;
                }
            });
        }

        // 表示
        SetVisible(true);
        // False blocks every listed blocker, while SetClearButton(true) releases the clear buttons
        // so they stay usable.
        SetBlockButton(false);
        SetClearButton(true);
        // Each clear button gets a click message that routes back to Trigger_OnClick on this
        // object.
        CreateTrigger(m_clearButton);

        m_action = action;
        m_isStart = true;
    }

    /// <summary>
    /// チュートリアルの終了
    /// </summary>
    public void EndTutorial()
    {
        if (!m_isStart)
        {
            return;
        }

        // 非表示
        SetVisible(false);
        SetBlockButton(true);
        ClearTrigger();

        // チュートリアル終了をサーバへ送信
        if (m_isRequest)
        {
            // Recorded here so Check returns false for this id in this session, whatever IsDone
            // reports.
            s_endTutorial.Add(m_tutorialId);
            EventDispatch.GenerateEvent("ServerSetTutorialComplete", (int)m_tutorialId);
        }

        // 次のチュートリアルを開始
        if (m_nextTutorial != null)
        {
            // StartCoroutine needs an active GameObject, and SetVisible(false) has just
            // deactivated this one, so the next step's object is switched on and launches it.
            m_nextTutorial.gameObject.SetActive(true);
            m_nextTutorial.StartCoroutine(NextTutorial(0.5f));
        }

        m_isStart = false;
    }

    /// <summary>
    /// 次のチュートリアル
    /// </summary>
    private IEnumerator NextTutorial(float seconds)
    {
        yield return null;

        m_nextTutorial.enabled = true;
        // The next step shows its popup only when it has no clear buttons; with clear buttons, it
        // waits for a click instead.
        bool showPopup = m_nextTutorial.clearButton.Count <= 0;
        m_nextTutorial.StartTutorial(null, showPopup);
    }

    /// <summary>
    /// チェック
    /// </summary>
    public bool Check()
    {
        return CheckTutorial(m_tutorialId);
    }

    /// <summary>
    /// チュートリアルオブジェクトの表示/非表示
    /// </summary>
    public void SetVisible(bool visible)
    {
        // Hiding deactivates this object too, which stops Update and so m_updater.
        gameObject.SetActive(visible);

        // 表示終了に指定したオブジェクトを非表示
        if (m_disableObject != null)
        {
            for (int i = 0; i < m_disableObject.Length; i++)
            {
                GameObject obj = m_disableObject[i];
                if (obj == null)
                {
                    continue;
                }

                // These objects are switched off on both show and hide, unlike m_enableObject,
                // which follows visible.
                obj.SetActive(false);
            }
        }

        // 表示に指定したオブジェクトを表示/非表示
        if (m_enableObject != null)
        {
            for (int i = 0; i < m_enableObject.Length; i++)
            {
                GameObject obj = m_enableObject[i];
                if (obj == null)
                {
                    continue;
                }

                obj.SetActive(visible);
            }
        }
    }

    /// <summary>
    /// ボタン操作の一括設定
    /// </summary>
    public void SetAllButton(bool enable)
    {
        SetBlockButton(enable);
        SetClearButton(enable);
    }

    /// <summary>
    /// ボタン操作設定
    /// </summary>
    private void SetBlockButton(bool enable)
    {
        if (m_disableButton != null)
        {
            for (int i = 0; i < m_disableButton.Count; i++)
            {
                GuiButtonBlocker blocker = m_disableButton[i];
                if (blocker == null)
                {
                    continue;
                }

                // Inverted: enable true releases the blocker, false blocks it.
                blocker.Blocked = !enable;
            }
        }
    }

    /// <summary>
    /// クリアーボタンの設定
    /// </summary>
    private void SetClearButton(bool enable)
    {
        if (m_clearButton != null)
        {
            for (int m = 0; m < m_clearButton.Count; m++)
            {
                // Collects blockers on the button and its children, so one entry can release a
                // whole group.
                GuiButtonBlocker[] blockerList = m_clearButton[m].GetComponentsInChildren<GuiButtonBlocker>();
                if (blockerList == null)
                {
                    continue;
                }

                for (int i = 0; i < blockerList.Length; i++)
                {
                    blockerList[i].Blocked = !enable;
                }
            }
        }
    }

    /// <summary>
    /// Trigger生成
    /// </summary>
    private void CreateTrigger(List<GameObject> button)
    {
        if (button != null)
        {
            // Earlier triggers are removed first, so repeated starts do not stack UIButtonMessage
            // components on one button.
            ClearTrigger();

            for (int i = 0; i < button.Count; i++)
            {
                UIButtonMessage uiButtonMessage = button[i].AddComponent<UIButtonMessage>();
                uiButtonMessage.target = gameObject;
                // The target method is named by string, so renaming Trigger_OnClick stops clicks
                // from ending the step.
                uiButtonMessage.functionName = "Trigger_OnClick";
                uiButtonMessage.trigger = UIButtonMessage.Trigger.OnClick;
                m_buttonMessage.Add(uiButtonMessage);
            }
        }
    }

    /// <summary>
    /// Trigger削除
    /// </summary>
    private void ClearTrigger()
    {
        for (int i = 0; i < m_buttonMessage.Count; i++)
        {
            // Unity destroys components at the end of the frame, but the list is cleared at once
            // so CreateTrigger starts empty.
            Destroy(m_buttonMessage[i]);
        }
        m_buttonMessage.Clear();
    }

    /// <summary>
    /// ボタンクリック
    /// </summary>
    private void Trigger_OnClick(GameObject callerObject)
    {
        // Any clear button ends the step; EndTutorial's m_isStart guard ignores later clicks.
        EndTutorial();
    }

    /// <summary>
    /// クリアしているか確認
    /// </summary>
    private static bool CheckTutorial(Tutorial.emId id)
    {
        // True only when the step should run: not done per MenuTutorialSystem, not ended in this
        // session, and its condition below met.
        if (MenuTutorialSystem.Instance.IsDone(id))
        {
            return false;
        }

        if (s_endTutorial.Contains(id))
        {
            return false;
        }

        bool ret = true;
        switch (id)
        {
        case Tutorial.emId._1:
            // Example: after one AddPlayCount, s_playCount is 1, so _1 stays false until Reset.
            ret &= s_playCount <= 0;
            break;
        case Tutorial.emId._2:
            break;
        case Tutorial.emId._3:
            // Prerequisites are checked only through IsDone, so ending _2 in this session alone
            // does not unlock _3.
            ret &= MenuTutorialSystem.Instance.IsDone(Tutorial.emId._2);
            break;
        case Tutorial.emId._4:
            ret &= MenuTutorialSystem.Instance.IsDone(Tutorial.emId._3);
            break;
        case Tutorial.emId._5:
            break;
        case Tutorial.emId._6:
            break;
        case Tutorial.emId._7:
            break;
        default:
            // Ids not listed never run.
            return false;
        }

        return ret;
    }

    /// <summary>
    /// プレイ回数をリセットする
    /// </summary>
    public static void Reset()
    {
        // Clears session state for every instance, so ended steps can pass Check again.
        s_endTutorial.Clear();
        s_playCount = 0;
    }

    /// <summary>
    /// プレイ回数を加算
    /// </summary>
    public static void AddPlayCount()
    {
        ++s_playCount;
    }
}
