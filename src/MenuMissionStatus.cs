/*
 * Fills a mission status panel with the best score and then one of two things. For success it
 * shows the three star condition texts with earned stars taken from a bit mask, and for failure a
 * message built from the failure reason. Both public Setting overloads go through SettingInner:
 * the star overload passes no failure reason and the other passes -1 stars. Star animations are
 * triggered by sending UI messages to this object, and OnTweenFinishedStar sets their finish flags
 * back using the tween group as the index.
 */
using System.Text;
using UnityEngine;

/**
 * @brief ミッションステータス画面のパーツ
 */
public class MenuMissionStatus : MonoBehaviour {

	/**************************************/
	// メンバ変数
	/**************************************/
	// ベストスコア
	[SerializeField] private GameObject m_bestScoreObj;
	[SerializeField] private UILabel m_bestScoreText;
	[SerializeField] private UILabel m_failedText;

	// ★関連
	[SerializeField] private GameObject m_starObj;
	[SerializeField] private UISprite[] m_starAlready;
	[SerializeField] private UISprite[] m_starNone;

	// MissionHelpPopUp用
	[SerializeField] private UILabel[] m_termsText = new UILabel[3];
	[SerializeField] private UISprite[] m_starSprite = new UISprite[3];

	/// <summary>
	/// This scratch buffer is reused for term texts and failure keys, so its content is only
	/// meaningful right after each fill.
	/// </summary>
	private System.Text.StringBuilder m_stringWork = new System.Text.StringBuilder( 128 );

	private bool[] m_isStarAnimFinish = new bool[3];

	/**************************************/

	public void Setting(int missionNo, int bestScore, int getStar){
		SettingInner(missionNo, bestScore, getStar, MissionManager.emType.None);
	}

	public void Setting(int missionNo, int bestScore, MissionManager.emType failedReason){
		SettingInner(missionNo, bestScore, -1, failedReason);
	}

	public void SetBestScore(int bestScore){
		if(m_bestScoreObj != null){
			// A negative score hides the best-score object, while zero still shows it.
			if(bestScore >= 0){
				m_bestScoreObj.SetActive(true);
				m_bestScoreText.text = LanguageUtils.FormatNumber(bestScore);
			}
			else{
				m_bestScoreObj.SetActive(false);
			}
		}
	}

	static public void GetMissionTermsText( ref StringBuilder outString, int missionNo, int grade )
	{
		Belletra.DbCtrMission ctrMission = Belletra.DbManager.Instance.GetDbCtrMission();
		Belletra.DbMission  dbMission    = ctrMission.GetDbMission( missionNo );

		// The buffer is emptied first, so a grade other than 1 to 3 leaves it empty.
		outString.Length = 0;
		switch( grade )
		{
			case 1:
			{
				// Grade 1 builds a key with a three-digit mission number, so mission 7 gives
				// MISSION_TERMS_007, then replaces the buffer with the localized text.
				outString.AppendFormat( "MISSION_TERMS_{0:000}", missionNo );
				string terms = LanguageStrings.First.GetString( outString.ToString() );
				outString.Length = 0;
				outString.Append( terms );
				break;
			}
			case 2:
			{
				// Grade 2 turns the mission's Star2 value into a character id and inserts that
				// character's name into the localized template.
				int    npcRid = Belletra.Constants.MakeId( Belletra.Constants.ID_TYPE_CHARACTER, dbMission.Star2 );
				string npcName = Belletra.DataMediator.GetCharacterNameById( npcRid );
				outString.AppendFormat( LanguageStrings.First.GetString("MISSION_TERMS_STAR2"), npcName  );
				break;
			}
			case 3:
			{
				outString.AppendFormat( LanguageStrings.First.GetString("MISSION_TERMS_STAR3"), dbMission.Star3  );
				break;
			}
		}
	}

	private void SettingInner(int missionNo, int bestScore, int getStar, MissionManager.emType failedReason)
	{
		// Every setup marks all star animations finished, so one still running when the panel is
		// refilled reports finished.
		for( int i = 0; i < m_isStarAnimFinish.Length; ++i)
		{
			m_isStarAnimFinish[i] = true;
		}

		// ベストスコア
		SetBestScore(bestScore);

		if(failedReason == MissionManager.emType.None){

			for( int i = 0; i < m_termsText.Length; ++i )
			{
				// Element i of m_termsText gets the text for grade i+1.
				GetMissionTermsText( ref m_stringWork, missionNo, i + 1 );
				m_termsText[i].text = m_stringWork.ToString();
			}

			// 条件にあっている
			m_starObj.SetActive(true);

			if(m_starAlready != null && m_starAlready.Length > 0){
				for(int i = 0; i < m_starAlready.Length; i++){
					// Bit i of getStar marks star i as earned; for example, 5 (binary 101) earns
					// stars 0 and 2. The animated sprites stay hidden here until their tween
					// finishes.
					bool enable = Utils.IsBitOn(getStar, 1<<i);
					m_starAlready[i].enabled = enable;
					m_starNone[i].enabled = !enable;
					m_starSprite[i].enabled = false;
				}
			}
			else
			{
				// Without the earned/empty sprite pairs, the animated sprites themselves show the
				// earned stars.
				for(int i = 0; i < m_starSprite.Length; i++){
					bool enable = Utils.IsBitOn(getStar, 1<<i);
					m_starSprite[i].enabled = enable;
				}
			}

			if(m_failedText != null){
				m_failedText.enabled = false;
			}
		}
		else{
			m_starObj.SetActive(false);

			if(m_failedText != null){
				m_failedText.enabled = true;

				m_stringWork.Length = 0;
				// Death uses a fixed key. Other reasons index MissionManager contents by the enum
				// value and build a key from the content type and the reason name in upper case.
				if( failedReason == MissionManager.emType.Death )
				{
					m_stringWork.Append( "MISSION_FAILED_DEATH" );
				}
				else
				{
					MissionManager.Content content = MissionManager.Instance.Contents[(int)failedReason];
					m_stringWork.Append( "MISSION_FAILED_" + content.Type.ToString().ToUpper() + "_" + failedReason.ToString().ToUpper() );
				}
				m_failedText.text = LanguageStrings.First.GetString( m_stringWork.ToString() );
			}
		}

	}

	public void StartStarAnimation( int index )
	{
		// The star's tween is started indirectly through a UI message sent to this object's
		// components, and its finish flag stays false until OnTweenFinishedStar sets it.
		switch( index )
		{
		case 0:
			SendMessage("OnClick");
			break;
		case 1:
			SendMessage("OnDoubleClick");
			break;
		case 2:
			SendMessage("OnPress", true);
			break;
		}

		m_isStarAnimFinish[index] = false;
	}

	public bool IsFinishStarAnimation( int index )
	{
		return m_isStarAnimFinish[ index ];
	}
	

	private void OnTweenFinishedStar( UITweener tween )
	{
		// The tween group doubles as the star index, so each star tween must use group 0, 1 or 2.
		m_starSprite[tween.tweenGroup].enabled = true;
		m_isStarAnimFinish[tween.tweenGroup] = true;
	}
}
