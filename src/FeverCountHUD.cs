/*
 * Shows the fever count as a single digit sprite named "RingsGet_Fig_" plus the count, capped at
 * 9.
 */
using UnityEngine;
using System.Text;

public class FeverCountHUD : MonoBehaviour
{
    private UISprite m_sprite = null;
    StringBuilder m_name = new StringBuilder(20);

    void Start()
    {
        m_sprite = this.GetComponent<UISprite>();
    }

    void Update()
    {
        int num = DashMeter.Instance.FeverCount;
        // Counts above 9 all show the 9 sprite; for example, 12 gives "RingsGet_Fig_9".
        num = Mathf.Min(num, 9);

        m_name.Length = 0;
        m_name.Append("RingsGet_Fig_" + num.ToString());
        m_sprite.spriteName = m_name.ToString();
    }
}
