/*
 * Picks the next menu by running a chain of checks held in one static delegate. Each check may
 * move the delegate on to the next check. The first check that returns true ends the run and
 * supplies the mode.
 */
using UnityEngine;

public class MenuFlow {
	public enum Mode {
		Login,
		FirstStart,
		NoticeInfo,
		Home,
		Landing,
	}
	
	/// <summary>
	/// True means stop and use retMode; false means the caller runs whichever check is now stored.
	/// </summary>
	delegate bool CheckFlow(out Mode retMode);
	
	static CheckFlow s_checkFlow = IsLoggedIn;
	
	public static Mode MoveToNextMenu()
	{
		Mode retMode = Mode.Home;

		if (s_checkFlow != null)
		{
			bool checkNext = true;
			do
			{
				checkNext = !s_checkFlow(out retMode);
			} while (checkNext);
		}

		return retMode;
	}

	public static void Restart()
	{
		MenuStack.MoveToLandingPage();
	}

	/// <summary>
	/// ログイン前のチュートリアルでゲームを始めて中断したとき、再度ログインした際にログイン後の処理をスキップするためのリセット.
	/// </summary>
	public static void ResetFlow()
	{
		s_checkFlow = IsLoggedIn;
	}

	static bool IsLoggedIn(out Mode retMode)
	{
		retMode = Mode.Home;

		if (!SocialPlatform.IsLoggedIn)
		{
			retMode = Mode.Login;
			// Stays on this check, so every call returns Login until the platform reports a login.
			return true;
		}
		
		s_checkFlow = IsStartedMenuFirst;
		return false;
	}

	static bool IsStartedMenuFirst(out Mode retMode)
	{
		retMode = Mode.Home;

		if (!MenuFirstStart.IsStarted())
		{
			retMode = Mode.FirstStart;
			// Moves on before stopping, so the next call skips FirstStart and goes to the notice
			// check.
			s_checkFlow = IsAllCheckedNoticeInfo;
			return true;
		}

		s_checkFlow = IsAllCheckedNoticeInfo;
		return false;
	}

	static bool IsAllCheckedNoticeInfo(out Mode retMode)
	{
		retMode = Mode.Home;
		
		s_checkFlow = IsCompleteMenuFirst;

		if (ServerInterface.NoticeInfo.IsAllChecked())
		{
			return false;
		}

		retMode = Mode.NoticeInfo;

		return true;
	}

	static bool IsCompleteMenuFirst(out Mode retMode)
	{
		retMode = Mode.Home;
		
		if (MenuFirstStart.IsComplete())
		{
			// Once complete, later calls go through IsDefaultMenu and return Home; until then this
			// check returns Home and stays.
			s_checkFlow = IsDefaultMenu;
		}

		return !MenuFirstStart.IsComplete();
	}

	static bool IsDefaultMenu(out Mode retMode)
	{
		retMode = Mode.Home;
		return true;
	}
}
