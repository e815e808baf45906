/*
 * Hides the test background at start, then every frame sets this object's local y to -600 while
 * SocialPlatform reports a banner shown, and back to 0 otherwise, keeping x and z.
 */
using UnityEngine;
using Belletra;

namespace Belletra
{
    public class TitleTouch : MonoBehaviour
    {
        [SerializeField]
        private UITexture       m_testBG;

        private Transform       m_transform;

        private void Start()
        {
            m_testBG.gameObject.SetActive( false );
            m_transform = transform;
        }

        private void Update()
        {
            Vector3 position = m_transform.localPosition;
            if( SocialPlatform.IsShownBanner() )
            {
                position.y = -600.0f;
            }
            else
            {
                position.y = 0.0f;
            }
            m_transform.localPosition = position;
        }
    }
}
