using UnityEngine;
using Belletra;

/// <summary>
/// The event part of the result window: the player's points, captioned as a best or a total by
/// the event's type.
/// </summary>
public class MenuEventStatus : MonoBehaviour
{
	[SerializeField] private UILabel m_pointText;
	[SerializeField] private GameObject m_bestCaption;
	[SerializeField] private GameObject m_totalCaption;

	/// <summary>
	/// The points the player holds in the event.
	/// </summary>
	public static int GetCurrentPoint(ServerEventData eventData)
	{
		return eventData.point;
	}

	public void Setting(ServerEventData eventData, int currentPoint)
	{
		bool isBest = Constants.Event.IsBest(eventData.type);
		m_bestCaption.SetActive(isBest);
		m_totalCaption.SetActive(!isBest);
		m_pointText.text = LanguageUtils.FormatNumber(currentPoint);
	}
}
