using UnityEngine;
using Xunit;

/// <summary>
/// A request that the game-server stand-in refuses, watched by CommunicationErrorWatcher.
/// </summary>
public class MenuRequestErrorTests : ServerTests
{
	class Resets
	{
		public int m_count;

		void Event_ResetGameState(GameState.Mode mode)
		{
			m_count++;
		}
	}

	[Fact]
	public void ARefusedRequestShowsHomeWhichResetsTheGameOnceTheNoticesAreRead()
	{
		MenuTests.ResetStatics();
		MenuTests.BootMenus();
		ErrorDialogProperties dialog = Add<ErrorDialogProperties>();
		Set(Add<CommunicationErrorWatcher>(), "m_dialogProperties", dialog);
		Resets resets = new Resets();
		EventDispatch.RegisterInterest("ResetGameState", resets);
		m_world.Notices.Clear();
		Login();
		SocialPlatform.Login();
		MenuStack.MoveToLandingPage();
		Until(() => MenuStack.Instance.GetPage(MenuStack.Type.Home).Visible);

		ServerInterface.LoginState.sessionId = "unknown";
		EventDispatch.GenerateEvent("ServerRetrievePlayerState");
		Until(() => dialog.guiTrigger.Visible);
		Frames(MenuTests.SETTLE);
		Assert.Equal(MenuTests.Text("ERROR_RESET"), dialog.messageLabel.text);
		Assert.True(dialog.homeButton.activeSelf && !dialog.okButton.activeSelf && !dialog.reloadButton.activeSelf);

		MenuTests.Press("Home");
		Frames(MenuTests.SETTLE);
		Assert.Equal(1, resets.m_count);
		Assert.True(dialog.guiTrigger.Idling);
	}
}
