/*
 * Puts the shared ring animation texture on its UITexture when running starts, and clears it when
 * the loading fade-out ends.
 */
using UnityEngine;

public class FlyingRingHUD : MonoBehaviour
{
    private UITexture m_uiTexture = null;

    void Awake()
    {
        m_uiTexture = GetComponent<UITexture>();

        EventDispatch.RegisterInterest("OnRunningStart", this);
        EventDispatch.RegisterInterest("OnLoadFadeOutEnd", this);
    }


	void Event_OnRunningStart()
    {
		// Fetched at each run start rather than cached in Awake.
		m_uiTexture.mainTexture = Belletra.RingAnimeTexture.Instance.GetTexture();
    }


	void Event_OnLoadFadeOutEnd()
    {
        m_uiTexture.mainTexture = null;
    }
}
