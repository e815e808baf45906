/*
 * Holds the client's copy of the server's state in static fields that every screen reads, and
 * turns request events into server calls. Awake makes fresh state objects and then registers for
 * the names in s_requestEvents. Each name has an Event_ handler of the same name that starts that
 * request's coroutine on this component. The coroutines copy successful replies into the shared
 * states and report the outcome with their own success or fail event, so screens never call the
 * server directly.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boot scene's link to the game server: its statics hold the state the server last sent,
/// and each request event starts the matching request coroutine, ServerX.Process.
/// </summary>
public class ServerInterface : MonoBehaviour
{
	/// <summary>
	/// The status of a reply; the numbers are the protocol's.
	/// </summary>
	public enum StatusCode
	{
		/// <summary>
		/// Ok is 0; a failed request's fail event carries the reply's status.
		/// </summary>
		Ok = 0,
		OtherError = 1,
		VersionForApplication = 2,
		FailedTakeoverAccount = 3,
		GetHirobaDataFailed = 4,
		AlreadyHirobaEnd = 5,
		Maintenance = 6,
		NeededVersionUpdate = 7,
		MultipleLogin = 8,
		NeededLogin = 9,
		WaitingReset = 10,
		RequestReset = 11,
		ServiceStop = 12,
	}

	/// <summary>
	/// Each name here needs an Event_ handler of the same name below, so adding a request means
	/// adding both.
	/// </summary>
	private static readonly string[] s_requestEvents =
	{
		"ServerLogin",
		"ServerReLogin",
		"ServerRetrievePlayerState",
		"ServerSetNickname",
		"ServerSetBirth",
		"ServerSetTitle",
		"ServerGetTitleList",
		"ServerGetGameItemList",
		"ServerUnlockCharacter",
		"ServerSetTutorialComplete",
		"ServerChkAgreementNotice",
		"ServerSetTransferPassword",
		"ServerGetTransferData",
		"ServerAccountTransfer",
		"ServerGetNoticeInfo",
		"ServerGetMessageList",
		"ServerGetMapData",
		"ServerMissionStart",
		"ServerMissionPostResult",
		"ServerEventStart",
		"ServerEventPostResult",
		"ServerGetLeaderboardEntries",
		"ServerGetLastWeekRanking",
		"ServerChkHirobaEnd",
		"ServerGetHirobaData",
		"ServerMultiStart",
		"ServerPostMultiResults",
	};

	/// <summary>
	/// Stays null until LoginState is first read, unlike the other states, which Awake makes.
	/// </summary>
	private static ServerLoginState s_loginState;
	private static ServerSettingState s_settingState;
	private static ServerTutorialState s_tutorialState;
	private static ServerCampaignState s_campaignState;
	private static List<ServerPresentState> s_presentList;
	private static ServerPlayerState s_playerState;
	private static ServerMissionState s_missionState;
	private static ServerHirobaData s_hirobaData;
	private static ServerEventState s_eventState;
	private static ServerNoticeInfo s_noticeInfo;
	private static ServerNoticeMessage s_noticeMessage;

	/// <summary>
	/// Made on first use: a new login state resets the social platform's login, so it waits until
	/// the platform is up.
	/// </summary>
	public static ServerLoginState LoginState
	{
		get
		{
			if (s_loginState == null)
			{
				s_loginState = new ServerLoginState();
			}
			return s_loginState;
		}
	}

	/// <summary>
	/// These getters return null until Awake has run.
	/// </summary>
	public static ServerSettingState SettingState { get { return s_settingState; } }

	public static ServerTutorialState TutorialState { get { return s_tutorialState; } }

	public static ServerCampaignState CampaignState { get { return s_campaignState; } }

	public static List<ServerPresentState> PresentList { get { return s_presentList; } }

	public static ServerPlayerState PlayerState { get { return s_playerState; } }

	public static ServerMissionState MissionState { get { return s_missionState; } }

	public static ServerHirobaData HirobaData { get { return s_hirobaData; } }

	public static ServerEventState EventState { get { return s_eventState; } }

	public static ServerNoticeInfo NoticeInfo { get { return s_noticeInfo; } }

	public static ServerNoticeMessage NoticeMessage { get { return s_noticeMessage; } }

	/// <summary>
	/// Starts with empty states and a login state still to be made.
	/// </summary>
	void Awake()
	{
		// Cleared rather than made here, so the next read of LoginState makes it. A second waking
		// ServerInterface also drops the previous login.
		s_loginState = null;
		s_settingState = new ServerSettingState();
		s_tutorialState = new ServerTutorialState();
		s_campaignState = new ServerCampaignState();
		s_presentList = new List<ServerPresentState>();
		// Request coroutines copy replies into this object in place with CopyTo, so it stays the
		// object handed out in success events until Awake runs again.
		s_playerState = new ServerPlayerState();
		s_missionState = new ServerMissionState();
		s_hirobaData = new ServerHirobaData();
		s_eventState = new ServerEventState();
		s_noticeInfo = new ServerNoticeInfo();
		s_noticeMessage = new ServerNoticeMessage();
		// Registered only after every state exists, so no request coroutine can find a shared
		// state still null.
		EventDispatch.RegisterInterest(s_requestEvents, this);
	}

	void Event_ServerLogin(string loginId, string noahId)
	{
		// The coroutine runs on this component. If its GameObject is deactivated, a request in
		// flight stops and sends neither its success nor its fail event. Nothing here stops two
		// requests of one kind from running at once.
		StartCoroutine(ServerLogin.Process(loginId, noahId));
	}

	void Event_ServerReLogin(string loginId, string noahId)
	{
		StartCoroutine(ServerReLogin.Process(loginId, noahId));
	}

	void Event_ServerRetrievePlayerState()
	{
		StartCoroutine(ServerRetrievePlayerState.Process());
	}

	void Event_ServerSetNickname(string nickname)
	{
		StartCoroutine(ServerSetNickname.Process(nickname));
	}

	void Event_ServerSetBirth(int year, int month)
	{
		StartCoroutine(ServerSetBirth.Process(year, month));
	}

	void Event_ServerSetTitle(int titleId)
	{
		StartCoroutine(ServerSetTitle.Process(titleId));
	}

	void Event_ServerGetTitleList()
	{
		StartCoroutine(ServerGetTitleList.Process());
	}

	void Event_ServerGetGameItemList()
	{
		StartCoroutine(ServerGetGameItemList.Process());
	}

	void Event_ServerUnlockCharacter(int characterId, int itemType)
	{
		StartCoroutine(ServerUnlockCharacter.Process(characterId, itemType));
	}

	void Event_ServerSetTutorialComplete(int tutorialId)
	{
		StartCoroutine(ServerSetTutorialComplete.Process(tutorialId));
	}

	void Event_ServerChkAgreementNotice()
	{
		StartCoroutine(ServerChkAgreementNotice.Process());
	}

	void Event_ServerSetTransferPassword(string password)
	{
		StartCoroutine(ServerSetTransferPassword.Process(password));
	}

	void Event_ServerGetTransferData()
	{
		StartCoroutine(ServerGetTransferData.Process());
	}

	void Event_ServerAccountTransfer(string transferCode, string password)
	{
		StartCoroutine(ServerAccountTransfer.Process(transferCode, password));
	}

	void Event_ServerGetNoticeInfo()
	{
		// The event is named ServerGetNoticeInfo, but the coroutine is ServerNoticeInfo.Process,
		// on the same type that s_noticeInfo holds.
		StartCoroutine(ServerNoticeInfo.Process());
	}

	void Event_ServerGetMessageList()
	{
		StartCoroutine(ServerGetMessageList.Process());
	}

	void Event_ServerGetMapData(int mapId)
	{
		StartCoroutine(ServerGetMapData.Process(mapId));
	}

	void Event_ServerMissionStart(List<int> modifiers, int missionId, int characterId)
	{
		// The modifiers list is passed on as given, not copied.
		StartCoroutine(ServerMissionStart.Process(modifiers, missionId, characterId));
	}

	void Event_ServerMissionPostResult(long score, long distance, long numRings, long numRedStarRings, bool closed, int grade)
	{
		StartCoroutine(ServerMissionPostResult.Process(score, distance, numRings, numRedStarRings, closed, grade));
	}

	void Event_ServerEventStart(int characterId)
	{
		StartCoroutine(ServerEventStart.Process(characterId));
	}

	void Event_ServerEventPostResult(long score, long distance, long time, long numRings, long enemy, long pearl, bool closed)
	{
		// The argument order here is score, distance, time, rings, enemies, pearls.
		StartCoroutine(ServerEventPostResult.Process(score, distance, time, numRings, enemy, pearl, closed));
	}

	void Event_ServerGetLeaderboardEntries(bool isAllBoard, bool isUpper, string listUserId)
	{
		StartCoroutine(ServerGetLeaderboardEntries.Process(isAllBoard, isUpper, listUserId));
	}

	void Event_ServerGetLastWeekRanking()
	{
		StartCoroutine(ServerGetLastWeekRanking.Process());
	}

	void Event_ServerChkHirobaEnd()
	{
		StartCoroutine(ServerChkHirobaEnd.Process());
	}

	void Event_ServerGetHirobaData(int hirobaId, int noahPartyId)
	{
		StartCoroutine(ServerGetHirobaData.Process(hirobaId, noahPartyId));
	}

	void Event_ServerMultiStart(int characterId, int hirobaId)
	{
		StartCoroutine(ServerMultiStart.Process(characterId, hirobaId));
	}

	void Event_ServerPostMultiResults(long score, long enemy, long time, long distance, long numRings, long orb, bool closed, int hirobaId)
	{
		// The order differs from Event_ServerEventPostResult: enemy and time come before distance,
		// and orb takes the place of pearl.
		StartCoroutine(ServerPostMultiResults.Process(score, enemy, time, distance, numRings, orb, closed, hirobaId));
	}
}
