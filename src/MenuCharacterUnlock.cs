/*
 * Shows or hides a character's unlock cost panel, with ring count, optional mission number and
 * lock icon.
 */
using UnityEngine;

public class MenuCharacterUnlock : MonoBehaviour {

    [SerializeField]
    private GameObject m_missionObj;

    [SerializeField]
    private UILabel m_missionNo;

    [SerializeField]
    private UILabel m_ringCount;

    [SerializeField]
    private UISprite m_lockIcon;

    public void Setting(int ring, int mission)
    {
        // A ring cost of zero or less hides the whole panel; a negative mission hides only the
        // mission row.
        if(ring > 0) {
            base.gameObject.SetActive(true);
            m_ringCount.text = ring.ToString();
            if(m_missionObj != null) {
                if(mission >= 0) {
                    m_missionObj.SetActive(true);
                    m_missionNo.text = mission.ToString();
                }else {
                    m_missionObj.SetActive(false);
                }
            }
            m_lockIcon.enabled = true;
        }else {
            base.gameObject.SetActive(false);
            m_lockIcon.enabled = false;
        }
    }

}
