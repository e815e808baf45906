/*
 * Exposes a number set in the Inspector as a read-only property.
 */
using UnityEngine;

public class MenuCharacterSkillNo : MonoBehaviour
{
    [SerializeField]
    private int m_Number;
    public int Number {
        get { return m_Number; }
    }
}
