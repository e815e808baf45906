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
	/// The points the player holds in the event after this run: by the event's type (score,
	/// distance, enemies, time, rings, pearls), best types keep the best of the stored points and
	/// the run's figure, total types add the figure. The figures are those the result's counters
	/// show (no rings outside a mission).
	/// </summary>
	public static int GetCurrentPoint(ServerEventData eventData)
	{
		int[] figures = { (int)ScoreTracker.CurrentScore, (int)ScoreTracker.SonicDistanceTravelled, PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.EnemyDestroyed], (int)ScoreTracker.SonicRunningTime, 0, ScoreTracker.PearlCount };
		int figure = (eventData.type >= Constants.Event.TYPE_SCORE_BEST && eventData.type <= Constants.Event.TYPE_ORB_TOTAL) ? figures[(eventData.type - Constants.Event.TYPE_SCORE_BEST) / 2] : 0;
		return Constants.Event.IsBest(eventData.type) ? Mathf.Max(eventData.point, figure) : eventData.point + figure;
	}

	public void Setting(ServerEventData eventData, int currentPoint)
	{
		bool isBest = Constants.Event.IsBest(eventData.type);
		m_bestCaption.SetActive(isBest);
		m_totalCaption.SetActive(!isBest);
		m_pointText.text = LanguageUtils.FormatNumber(currentPoint);
	}
}
