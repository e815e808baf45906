/*
 * Boots the menus, adds the watcher and points it at an error dialog, then raises the login or
 * data-load events that lead to an error. Each test checks the dialog's message, which of the OK,
 * Home and Reload buttons show, and what pressing one does. Listener stands in for the data
 * loader.
 */
using Xunit;

/// <summary>
/// CommunicationErrorWatcher's dialog: the message and buttons for each error, and what each
/// button does.
/// </summary>
public class MenuErrorTests : MenuTests
{
	class Listener
	{
		public int m_loads;

		/// <summary>
		/// Counts each load request and answers it with a successful finish, so a reload completes
		/// without a real loader.
		/// </summary>
		void Event_LoadRequiredData(MenuLoadRequiredData.emTarget target, bool isForce, bool isBackground)
		{
			m_loads++;
			EventDispatch.GenerateEvent("OnFinishedLoadingRequiredData", true, target, 1, isForce, isBackground);
		}
	}

	CommunicationErrorWatcher m_watcher;
	ErrorDialogProperties m_dialog;
	Listener m_listener = new Listener();

	void Boot()
	{
		BootMenus();
		m_dialog = Add<ErrorDialogProperties>();
		m_watcher = Add<CommunicationErrorWatcher>();
		Set(m_watcher, "m_dialogProperties", m_dialog);
		EventDispatch.RegisterInterest("LoadRequiredData", m_listener);
		Frames(1);
	}

	void AssertDialog(string key, bool ok, bool home, bool reload)
	{
		Assert.True(m_dialog.guiTrigger.Visible);
		Assert.Equal(Text(key), m_dialog.messageLabel.text);
		// The buttons are checked in the order OK, Home, Reload.
		Assert.Equal(new[] { ok, home, reload }, new[] { m_dialog.okButton.activeSelf, m_dialog.homeButton.activeSelf, m_dialog.reloadButton.activeSelf });
	}

	void AssertClosed()
	{
		Frames(SETTLE);
		Assert.True(m_dialog.guiTrigger.Idling);
		Assert.False(m_watcher.ErrorOccurring());
		Assert.False(GuiTrigger.IsButtonBlocked);
	}

	[Fact]
	public void AnAccountChangeShowsOkWhichResetsTheGame()
	{
		Boot();
		Add<GameState>();
		Add<MenuFirstStart>();
		GameState.RequestReset(GameState.Mode.LegendaryMission);
		EventDispatch.GenerateEvent("OnBeginLoginFlow");
		// This end of the login flow is what raises the account-change error below.
		EventDispatch.GenerateEvent("OnEndLoginFlow", true, true, false);
		Frames(SETTLE);
		Assert.True(MenuFirstStart.IsStarted());

		AssertDialog("ERROR_ACCOUNT_CHANGE", true, false, false);
		Assert.True(GuiTrigger.IsButtonBlocked);
		// OK puts the game back in menu mode, clears the first start and closes the dialog.
		Press("OK");
		Assert.Equal(GameState.Mode.Menu, GameState.GetMode());
		Assert.False(MenuFirstStart.IsStarted());
		AssertClosed();
	}

	[Fact]
	public void AFailedDataLoadShowsReloadWhichLoadsTheDataAgain()
	{
		Boot();
		EventDispatch.GenerateEvent("OnBeginLoginFlow");
		EventDispatch.GenerateEvent("OnEndLoginFlow", true, false, false);
		// A failed load of Data raises the reload error.
		EventDispatch.GenerateEvent("OnFinishedLoadingRequiredData", false, MenuLoadRequiredData.emTarget.Data, 0, true, false);
		Frames(SETTLE);

		AssertDialog("ERROR_RELOAD", false, false, true);
		Press("Reload");
		// Reload sends exactly one load request.
		Assert.Equal(1, m_listener.m_loads);
		AssertClosed();
	}
}
