/*
 * Fills one skill row from its level, maximum level, ring cost and comment.
 */
using UnityEngine;

public class MenuCharacterSkill : MonoBehaviour
{
    [SerializeField]
    private GameObject m_buttonLvUp;

    [SerializeField]
    private GameObject m_buttonMax;

    [SerializeField]
    private UILabel m_comment;

    [SerializeField]
    private UILabel m_ringCount;

    [SerializeField]
    private UISprite m_ringIcon;

    [SerializeField]
    private UILabel m_maxText;

    [SerializeField]
    private UISprite[] m_arrowBody = new UISprite[5];

    [SerializeField]
    private UISprite[] m_arrowShadow = new UISprite[5];


    public void Setting(bool isLock, int level, int levelMax, int ring, string comment)
    {
        // Arrow i shows its shadow below levelMax and its body below level; for level 2 of 4,
        // shadows 0 to 3 and bodies 0 and 1 appear. The shadow array must be at least as long as
        // the body array.
        for(int i = 0; i < m_arrowBody.Length; i++) {
            m_arrowShadow[i].enabled = i < levelMax;
            m_arrowBody[i].enabled = i < level;
        }

        m_comment.text = comment;

        if(level < levelMax) {
            m_maxText.enabled = false;
            m_ringIcon.enabled = true;
            m_ringCount.enabled = true;
            m_ringCount.text = ring.ToString();
        }else {
            m_maxText.enabled = true;
            m_ringIcon.enabled = false;
            m_ringCount.enabled = false;
            // At maximum level the max button replaces the level-up button whatever isLock was.
            isLock = true;
        }

        m_buttonLvUp.SetActive(!isLock);
        m_buttonMax.SetActive(isLock);
    }
}
