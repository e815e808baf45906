/*
 * Shows a loading label whose text steps through a numbered series of localized strings and
 * animates trailing dots. The scene instance stores itself in a static field in Start, and the
 * static NextText, Pause and Finish calls forward to it; before then they do nothing or return
 * false. NextText loads the next string and restarts the dot cycle, Update advances the dots while
 * the label is active, and Finish destroys the object and clears the static reference.
 */
using UnityEngine;
using System.Text;

public class MenuBootLoadText : MonoBehaviour
{
    private const string TEXT_LABEL = "LOADING_";
    private const int TEXT_NO_START = 1;
    private const int TEXT_NO_END = 4;
    private const float ANIM_SECOND = 0.25f;
    private const int ANIM_PERIOD_COUNT = 3;

    [SerializeField]
    private UILabel m_label;
    string m_baseText;

    /// <summary>
    /// Next key suffix to load; keys run from LOADING_1 to LOADING_4, so four calls succeed and the
    /// fifth returns false.
    /// </summary>
    int m_count = TEXT_NO_START;

    float m_timer = 0f;
    int m_periodCount = 0;
    StringBuilder m_text = new StringBuilder(32);

    static MenuBootLoadText s_inst = null;

    public static bool NextText()
    {
        if(s_inst == null) {
            return false;
        }
        return s_inst.NextTextInner();
    }

    public static void Pause(bool isPause)
    {
        if(s_inst == null) {
            return;
        }
        s_inst.PauseInner(isPause);
    }

    public static void Finish()
    {
        if(s_inst == null) {
            return;
        }
        s_inst.FinishInner();
        s_inst = null;
    }

    void Start()
    {
        s_inst = this;
    }

    void Update()
    {
        if (!m_label.gameObject.activeSelf){
            return;
        }
        m_timer += IndependantTimeDelta.Delta;

        // Every quarter second the dot count cycles 0, 1, 2, 3, 0; the timer resets to zero, so
        // any time past the threshold is dropped.
        if(m_timer >= ANIM_SECOND) {
            m_timer = 0;
            if(++m_periodCount > ANIM_PERIOD_COUNT) {
                m_periodCount = 0;
            }
            UpdateText();
        }
    }
    void UpdateText()
    {
        StringBuilder periodStr = new StringBuilder(ANIM_PERIOD_COUNT+1);
        for(int i = 0; i < m_periodCount; i++) {
            periodStr.Append(".");
        }

        m_text.Length = 0;
        m_text.AppendFormat(m_baseText, periodStr);
        m_label.text = m_text.ToString();
    }

    bool NextTextInner()
    {
        m_label.gameObject.SetActive(true);

        if(m_count <= TEXT_NO_END) {
            string key = TEXT_LABEL + m_count.ToString();
            m_baseText = LanguageStrings.First.GetString(key);
            m_count += 1;
            m_periodCount = 0;
            m_timer = 0f;
            UpdateText();
            return true;
        }
        return false;
    }

    void PauseInner(bool isPause)
    {
        this.m_label.gameObject.SetActive(!isPause);
    }

    void FinishInner()
    {
        GameObject.Destroy(this.gameObject);
    }
}
