using System.Collections.Generic;
using Belletra;

/// <summary>
/// The menu tutorials: which are done (the server's tutorial state), the popup of each, and the
/// report of one completed.
/// </summary>
public class MenuTutorialSystem
{
	private static MenuTutorialSystem s_instance = null;

	/// <summary>
	/// The message shown by each tutorial's popup, by tutorial id.
	/// </summary>
	public static readonly Dictionary<int, string> MessageTextIdDic = new Dictionary<int, string>
	{
		{ (int)Constants.Tutorial.emId._1, "TUTORIAL_MENU01" },
		{ (int)Constants.Tutorial.emId._2, "TUTORIAL_MENU02" },
		{ (int)Constants.Tutorial.emId._3, "TUTORIAL_MENU03" },
		{ (int)Constants.Tutorial.emId._4, "TUTORIAL_MENU04" },
		{ (int)Constants.Tutorial.emId._5, "TUTORIAL_MENU05" },
		{ (int)Constants.Tutorial.emId._6, "TUTORIAL_MENU06" },
		{ (int)Constants.Tutorial.emId._7, "TUTORIAL_MENU07" },
		{ (int)Constants.Tutorial.emId.MissionItem, "TUTORIAL_MISSION_ITEM" },
		{ (int)Constants.Tutorial.emId.MissionResult, "TUTORIAL_MISSION_RESULT" },
	};

	public static MenuTutorialSystem Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new MenuTutorialSystem();
			}
			return s_instance;
		}
	}

	public bool IsDone(Constants.Tutorial.emId id)
	{
		return ServerInterface.TutorialState.IsComplete((int)id);
	}

	/// <summary>
	/// Sends the tutorial's completion; the server's tutorial state marks it done on success.
	/// </summary>
	public void UpdateComplete(Constants.Tutorial.emId id)
	{
		EventDispatch.GenerateEvent("ServerSetTutorialComplete", (int)id);
	}

	/// <summary>
	/// Shows the tutorial's popup; onClosed is called once it has closed.
	/// </summary>
	public void StartTutorial(Constants.Tutorial.emId id, System.Action onClosed)
	{
		PopupMessage popup = PopupBase.Create<PopupMessage>(DialogStack.Type.MessagePopup);
		popup.SetOkContent(LanguageStrings.First.GetString(MessageTextIdDic[(int)id]));
		popup.TriggerOnHidden = onClosed;
	}
}
