/*
 * A character select button: on enable it loads its image by asset id, and on click it writes its
 * character into the shared selection and broadcasts OnCharacterSelect. After that broadcast, each
 * enabled button shows its highlight only if its character matches.
 */
using UnityEngine;

public class MenuCharacterSelectButton : MonoBehaviour
{
    [SerializeField]
    private UITexture m_charaImage;

    [SerializeField]
    private UISprite m_selectedImage;

    [SerializeField]
    private CharacterManager.Type m_character;

    int m_charaId;

    void OnEnable()
    {
        EventDispatch.RegisterInterest("OnCharacterSelect", this);

        // The id combines the select-button bundle type with this button's character value.
        m_charaId = Belletra.Constants.MakeId((int)Belletra.DataMediator.BundleType.CharaSelectButton, (int)m_character);
        Belletra.DLCManager.Instance.Load(m_charaId,
            delegate (Belletra.AssetBundleResult result)
        {
            Texture texture = result.Texture;
            SetCharaImage(texture);
        },
            delegate (Belletra.AssetBundleResult result)
             {
             }
        );
    }

    void OnDisable()
    {
        EventDispatch.UnregisterInterest("OnCharacterSelect", this);
    }

    private void SetCharaImage(Texture tex)
    {
        // A null texture hides the image instead of showing an empty one.
        if (m_charaImage != null) {
            if (tex != null) {
                m_charaImage.mainTexture = tex;
                m_charaImage.enabled = true;
            }else {
                m_charaImage.enabled = false;
            }
        }
    }

    void OnClick()
    {
        MenuCharacterList.CurrentCharacterSelection = m_character;
        EventDispatch.GenerateEvent("OnCharacterSelect");
    }

    void Event_OnCharacterSelect()
    {
        if (m_selectedImage != null) {
            bool isSelected = m_character == MenuCharacterList.CurrentCharacterSelection;
            m_selectedImage.enabled = isSelected;
        }
    }
}
