using UnityEngine;

/// <summary>
/// The close notice page: the service has finished, or the refund notice. Its message shows in a
/// label it makes, filled each time the page is shown.
/// </summary>
public class MenuNoticeCloseWindow : MonoBehaviour
{
	public enum eType
	{
		Finish,
		Refund,
	}

	static eType s_type = eType.Finish;

	UILabel m_label;

	/// <summary>
	/// Which notice the page shows next.
	/// </summary>
	public static void SetType(eType type)
	{
		s_type = type;
	}

	void OnEnable()
	{
		if (m_label == null)
		{
			m_label = NGUITools.AddChild<UILabel>(gameObject);
		}
		m_label.text = LanguageStrings.First.GetString(s_type == eType.Finish ? "GAME_SERVICE_END_ERROR" : "REFUND_NOTICE");
	}
}
