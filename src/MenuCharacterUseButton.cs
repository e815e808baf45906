/*
 * Switches a character use button between locked and usable through its Unlock property. Every set
 * applies the state again: unlocking hides the lock overlay and enables the button's scale,
 * offset, message and sound components, while locking shows the overlay and disables them.
 * Components missing from the object are skipped.
 */
using UnityEngine;

public class MenuCharacterUseButton : MonoBehaviour {

    [SerializeField]
    private GameObject m_unlockObject;

    /// <summary>
    /// Only records the last value set; it is not read back from the components.
    /// </summary>
    private bool m_unlock = false;
    public bool Unlock {
        get {
            return m_unlock;
        }
        set {
            m_unlock = value;
            if(m_unlock) {
                if(m_unlockObject != null) {
                    m_unlockObject.SetActive(false);
                }

                // Lookups run on each set rather than being cached, so components added later are
                // also switched.
                UIButtonScale scale = base.gameObject.GetComponent<UIButtonScale>();
                if(scale != null) {
                    scale.enabled = true;
                }

                UIButtonOffset offset = base.gameObject.GetComponent<UIButtonOffset>();
                if(offset != null) {
                    offset.enabled = true;
                }

                // GetComponents returns every message component on the object, so buttons with
                // several messages have all of them switched.
                UIButtonMessage[] messages = base.gameObject.GetComponents<UIButtonMessage>();
                if(messages != null) {
                    for(int i = 0; i < messages.Length; i++) {
                        if(messages[i] != null) {
                            messages[i].enabled = true;
                        }
                    }
                }

                UIButtonSound[] sounds = base.gameObject.GetComponents<UIButtonSound>();
                if(sounds != null) {
                    for(int i = 0; i < sounds.Length; i++) {
                        if(sounds[i] != null) {
                            sounds[i].enabled = true;
                        }
                    }
                }
            }else {
                if(m_unlockObject != null) {
                    m_unlockObject.SetActive(true);
                }

                // Mirrors the unlocked branch component for component, so a later Unlock = true
                // re-enables each component this disables.
                UIButtonScale scale = base.gameObject.GetComponent<UIButtonScale>();
                if(scale != null) {
                    scale.enabled = false;
                }

                UIButtonOffset offset = base.gameObject.GetComponent<UIButtonOffset>();
                if(offset != null) {
                    offset.enabled = false;
                }

                UIButtonMessage[] messages = base.gameObject.GetComponents<UIButtonMessage>();
                if(messages != null) {
                    for(int i = 0; i < messages.Length; i++) {
                        if(messages[i] != null) {
                            messages[i].enabled = false;
                        }
                    }
                }

                UIButtonSound[] sounds = base.gameObject.GetComponents<UIButtonSound>();
                if(sounds != null) {
                    for(int i = 0; i < sounds.Length; i++) {
                        if(sounds[i] != null) {
                            sounds[i].enabled = false;
                        }
                    }
                }
            }
        }
    }
}
