using UnityEngine;

/// <summary>
/// One counter of the result window: its number, and the effect that marks it as what the run
/// was played for.
/// </summary>
public class MenuResultScore : MonoBehaviour
{
	[SerializeField] private UILabel m_number;
	[SerializeField] private GameObject m_effect;

	public void SetNumber(int number)
	{
		m_number.text = LanguageUtils.FormatNumber(number);
	}

	public void SetEffect(bool isOn)
	{
		m_effect.SetActive(isOn);
	}
}
