/*
 * Drives an energy gauge panel. While it is enabled, a coroutine refreshes it once a second: one
 * token sprite is lit per unit of energy, a label shows a countdown or a "+N" overflow, and a
 * sparkle plays on a newly gained token. Subclasses supply the energy count, the refill time, the
 * energy refresh and the countdown formatting. RequestStartGame picks a server start event by game
 * mode and pauses the refresh. A matching succeeded event then clicks the start trigger object.
 * Event interests are registered only when a start trigger is assigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using Belletra;


public abstract class MenuEnergyPanelBase<T> : MenuBase<T> where T : MonoBehaviour{

	[SerializeField]
	protected UILabel m_timeCountLabel;

	[SerializeField]
	UISprite[] m_tokenSprite;

	[SerializeField]
	GameObject m_startGameTrigger;

	[SerializeField]
	GuiThrobber m_guiThrobber;

	[SerializeField]
	Animation m_animSparkle;

	protected abstract int GetEnergyCount();

	protected abstract DateTime GetRenewsAt();

	protected abstract void UpdateEnergy (int maxEnergy);

	protected abstract void UpdateRestTime (TimeSpan timeSpan);

	protected StringBuilder m_string = new StringBuilder(16);

	/// <summary>
	/// RequestStartGame clears this so the gauge stops refreshing while a start request is pending;
	/// only OnEnable sets it again.
	/// </summary>
	bool m_bDoUpdate = true;

	/// <summary>
	/// Gauge capacity is the number of token sprites assigned in the inspector, not a value read
	/// from the energy store.
	/// </summary>
	public int maxDisplayEnergy {
		get {
			return m_tokenSprite.Length;
		}
	}

	void Start () {
	}

	/// <summary>
	/// These names match the Event_ handler methods at the end of the class; registration and
	/// unregistration pass this whole array.
	/// </summary>
	string[] m_interests = {
		"ServerMissionStart_Succeeded",
		"ServerMissionStart_Failed",
		"ServerEventStart_Succeeded",
		"ServerEventStart_Failed",
		"ServerMultiStart_Succeeded", 
		"ServerMultiStart_Failed"
	};

	/// <summary>
	/// Guards against double registration, since both OnEnable and RequestStartGame call
	/// RegisterInterests.
	/// </summary>
	bool m_bRegistedInterests;

	void RegisterInterests(){
		if (!m_bRegistedInterests && m_startGameTrigger != null) {
			EventDispatch.RegisterInterest(m_interests, this);
			m_bRegistedInterests = true;
		}
	}

	void UnregisterInterests () {
		if (m_bRegistedInterests && m_startGameTrigger != null) {
			EventDispatch.UnregisterInterest (m_interests, this);
			m_bRegistedInterests = false;
		}
	}

	void OnEnable () {
		RegisterInterests();
		StartCoroutine(UpdateUI())	;	
		m_bDoUpdate = true;
	}

	void OnDisable () {
		UnregisterInterests();
	}

	IEnumerator UpdateUI () {

		yield return null;

		while (true) {

			if (m_bDoUpdate) {

				//ゲージ更新
				UpdateTokenSprite();

				if (m_guiThrobber != null) {
					m_guiThrobber.SetActive(false);
				}

				// Read before UpdateEnergy so that the comparison further down detects a gain made
				// by this refresh.
				int prevEnergy = GetEnergyCount();

				UpdateEnergy(maxDisplayEnergy);

				int energy = GetEnergyCount();

				// With 5 sprites: 5 energy hides the label, 3 shows a countdown (or the throbber
				// while login or communication is busy), and 7 shows "+2".
				if (energy == maxDisplayEnergy) {
					
					m_timeCountLabel.enabled = false;
					m_timeCountLabel.text = "0";

				}else if (energy < maxDisplayEnergy) {
					
					// サーバーの状態チェック
					if (!(MenuServerLogin.IsIdling() && CommunicationErrorWatcher.Instance.IsIdling())) {
						m_timeCountLabel.enabled = false;
						if (m_guiThrobber != null) {
							m_guiThrobber.SetActive(true);
						}
						if(!m_animSparkle.isPlaying){
							m_animSparkle.enabled = false;
						}
					}else{
						TimeSpan timeSpan = GetRenewsAt() - Utility.GetCurrentTime();

						UpdateRestTime(timeSpan);
					}
				} else {

					m_timeCountLabel.enabled = true;
					m_string.Length = 0;
					m_string.AppendFormat("+{0}", energy - maxDisplayEnergy);
					m_timeCountLabel.text = m_string.ToString();
				}

				// A sparkle plays only when energy rose and is not over capacity; e.g. 3 to 4 of 5
				// sparkles the sprite at index 3.
				bool newSparkle = prevEnergy < energy && !(energy > maxDisplayEnergy);

				UpdateUISparkle(newSparkle);
			}

			//一秒待ち
			yield return StartCoroutine(IndependantTimeDelta.WaitForSeconds(1.0f));
		}
	}

	void UpdateTokenSprite () {

		// Clamped to the range 0 to capacity; e.g. 7 energy with 5 sprites lights all 5, and a
		// negative count lights none.
		int count = Math.Min(maxDisplayEnergy, GetEnergyCount());

		if (count < 0 ) {
			count = 0;
		}

		for (int i = 0; i < count; i++) {
			m_tokenSprite[i].enabled = true;
		}

		for (int i = count; i < maxDisplayEnergy; i++) {
			m_tokenSprite[i].enabled = false;
		}
	}

	void UpdateUISparkle (bool newSparkle) {

		if (newSparkle) {
			// The sparkle is placed on the last lit token, which is index energy minus one.
			m_animSparkle.transform.position = m_tokenSprite[GetEnergyCount() - 1].transform.position;
			m_animSparkle.enabled = true;
			m_animSparkle.Play ();
		} else if (m_animSparkle.enabled && !m_animSparkle.isPlaying) {
			m_animSparkle.enabled = false;
		}
	}

	public void RequestStartGame () {
		RequestStartGame(null);
	}

	public void RequestStartGame (List<int> mods) {

		if (m_startGameTrigger != null) {

			GuiTrigger dialog = DialogStack.GetDialogTrigger(DialogStack.Type.ServerInfo);

			// The waiting dialog is opened only if the server-info dialog is not already showing.
			if (!dialog.Visible) {

				DialogContent_ServerInfo.Display(DialogContent_ServerInfo.Type.WaitingForServer);
			}

			RegisterInterests();

			// Only the success handler clears this flag; the failure path leaves it set.
			MenuServerLogin.IsCharacterFix = true;

			string eventName = string.Empty;
			object[] eventData = null;

			int character = (int)CharacterManager.CurrentCharacter;
			character = Constants.MakeId(Constants.ID_TYPE_CHARACTER, character);

			// Multiplay and any other mode share the multi start event. Payloads differ by mode: a
			// mission sends mods (null from the parameterless overload), mission number and
			// character id.
			switch (GameState.GetGameMode()) {
			case GameState.GameMode.Mission:
				int missionNo = MissionManager.Instance.Number;

				eventName = "ServerMissionStart";

				eventData = new object[] { mods, missionNo, character };
				break;

			case GameState.GameMode.Event:

				eventName = "ServerEventStart";

				eventData = new object[] {character};
				break;

			case GameState.GameMode.Multiplay:
			default:

				eventName = "ServerMultiStart";

				eventData = new object[]{ character, MultiplayManager.Instance.HirobaId };

				break;
			}

			EventDispatch.GenerateEvent(eventName, eventData);

			m_bDoUpdate = false;
		}
	}

	void StartRequestSucceeded () {
		MenuServerLogin.IsCharacterFix = false;
		// Clicking the trigger object is what moves on once the server accepts the start.
		m_startGameTrigger.SendMessage ("OnClick");
	}

	void StartRequestFailed () {

	}

	protected void Event_ServerMissionStart_Succeeded (ServerPlayerState playerState) {
		StartRequestSucceeded();
	}

	protected void Event_ServerMissionStart_Failed (ServerInterface.StatusCode statusCode) {
		StartRequestFailed();
	}

	protected void Event_ServerEventStart_Succeeded (ServerPlayerState playerState) {
		StartRequestSucceeded();
	}

	protected void Event_ServerEventStart_Failed (ServerInterface.StatusCode statusCode) {
		StartRequestFailed();
	}

	protected void Event_ServerMultiStart_Succeeded () {
		StartRequestSucceeded();
	}

	protected void Event_ServerMultiStart_Failed (ServerInterface.StatusCode statusCode) {
		StartRequestFailed();
	}
}
