/*
 * Writes the distance travelled, truncated to an integer and formatted, into its label every
 * frame.
 */
using UnityEngine;

public class DistanceCountHUD : MonoBehaviour
{
	private UILabel m_label;

	void Start()
	{
		m_label = GetComponent<UILabel>();
		EventDispatch.RegisterInterest( "OnNewGameStarted", this );
	}


	void Update()
	{
		int distance = (int)ScoreTracker.SonicDistanceTravelled;
		m_label.text = LanguageUtils.FormatNumber( distance );
	}

	void Event_OnNewGameStarted()
	{
		// Only a fresh run shows "0", and a resurrected run keeps its distance.
		if( GameState.ResurrectCount == 0 ) {
			m_label.text = "0";
		}
	}
}
