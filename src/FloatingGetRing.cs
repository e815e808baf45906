/*
 * Shows a floating ring-count popup whenever "PlayRingPickup" arrives. It activates the root
 * object, draws the number with digit sprites and restarts every collected tweener. Start gathers
 * the tweeners from the root, the per-length group objects and the sprite objects into one list.
 * Each supported number length, from one to three digits, has its own group object and sprite
 * array. OnAnimationEnd hides the root again.
 */
using UnityEngine;
using System.Collections.Generic;

//-------------------------------------------------------------------
// [class]
//  FloatingGetRing クラス
//-------------------------------------------------------------------
public class FloatingGetRing : MonoBehaviour
{
    //-------------------------------------------------------------------
    // [private method]
    //  開始処理
    //-------------------------------------------------------------------
    void Start()
    {
        EventDispatch.RegisterInterest("PlayRingPickup", this);

        m_tweeners = new List<UITweener>();

        UITweener[] arrayTweeners = m_rootObject.GetComponents<UITweener>();
        for (int i = 0; i < arrayTweeners.Length; ++i) {
            m_tweeners.Add(arrayTweeners[i]);
        }
        for (int i = 0; i < m_digitObjects.Length; ++i) {
            arrayTweeners = m_digitObjects[i].GetComponents<UITweener>();
            for (int j = 0; j < arrayTweeners.Length; ++j) {
                m_tweeners.Add(arrayTweeners[j]);
            }
        }
        for (int i = 0; i < m_spriteObjects.Length; ++i) {
            arrayTweeners = m_spriteObjects[i].GetComponents<UITweener>();
            for (int j = 0; j < arrayTweeners.Length; ++j) {
                m_tweeners.Add(arrayTweeners[j]);
            }
        }
    }

    //-------------------------------------------------------------------
    // [method]
    //  アニメーション開始
    //-------------------------------------------------------------------
    private void StartAnim()
    {
        for (int i = 0; i < m_tweeners.Count; ++i) {
            // Enabling, resetting and then playing makes each tween start over from its beginning,
            // even if an earlier popup was still running.
            m_tweeners[i].enabled = true;
            m_tweeners[i].Reset();
            m_tweeners[i].Play(true);
        }
    }

    //-------------------------------------------------------------------
    // [event]
    //  リング取得時
    //-------------------------------------------------------------------
    void Event_PlayRingPickup(int ringCount)
    {
        m_rootObject.SetActive(true);

        SetSpriteNumber(ringCount);

        StartAnim();
    }

    //-------------------------------------------------------------------
    // [method]
    //  スプライトの数値設定
    //-------------------------------------------------------------------
    private void SetSpriteNumber(int num)
    {
        string spriteName = m_spriteName;
        // The length of the decimal string picks the layout; for example, 25 has 2 digits.
        string name = num.ToString();
        int digit = name.Length;

        for (int i = 0; i < m_digitObjects.Length; ++i) {
            // Only the group for this length stays active. With 25, m_digitObjects[1] is shown and
            // the others are hidden, and a length beyond the array leaves every group hidden.
            m_digitObjects[i].SetActive(i == digit - 1);
        }

        // Lengths outside 1 to 3 fall through without renaming any sprite.
        switch (digit) {
            case 1:
                for (int i = 0; i < m_digit1Sprites.Length; ++i) {
                    // Sprites beyond the digit count keep their previous names.
                    if (digit - 1 >= i) {
                        // Sprite 0 gets the last character, so the array runs from the ones digit
                        // upward. For 25, sprite 0 becomes "RingsGet_Fig_5" and sprite 1 becomes
                        // "RingsGet_Fig_2".
                        m_digit1Sprites[i].spriteName = spriteName + name[digit - 1 - i];
                    }
                }
                break;

            case 2:
                for (int i = 0; i < m_digit2Sprites.Length; ++i) {
                    if (digit - 1 >= i) {
                        m_digit2Sprites[i].spriteName = spriteName + name[digit - 1 - i];
                    }
                }
                break;

            case 3:
                for (int i = 0; i < m_digit3Sprites.Length; ++i) {
                    if (digit - 1 >= i) {
                        m_digit3Sprites[i].spriteName = spriteName + name[digit - 1 - i];
                    }
                }
                break;
        }
    }

    //-------------------------------------------------------------------
    // [private event]
    //  アニメーション終了
    //-------------------------------------------------------------------
    private void OnAnimationEnd()
    {
        // Hides the popup until the next pickup event.
        m_rootObject.SetActive(false);
    }

    // 定数
    private const string m_spriteName = "RingsGet_Fig_";

    // 変数
    [SerializeField]
    private UISprite[] m_digit1Sprites;
    [SerializeField]
    private UISprite[] m_digit2Sprites;
    [SerializeField]
    private UISprite[] m_digit3Sprites;
    [SerializeField]
    private GameObject m_rootObject;
    [SerializeField]
    private GameObject[] m_digitObjects;
    [SerializeField]
    private GameObject[] m_spriteObjects;

    private List<UITweener> m_tweeners;
}
