using UnityEngine;
using Xunit;

/// <summary>
/// The in-run tutorial popups: shown by their triggers, pausing or limiting the player, closed by
/// their timer, the expected input, the dash tutorial or a suspend.
/// </summary>
public class RunTutorialTests : RunTests
{
	private readonly TutorialHUD m_hud;
	private readonly GameObject m_popup;
	private readonly UILabel m_label;
	private readonly SonicController m_controller;

	public RunTutorialTests()
	{
		// Statics are cleared before the new LanguageStrings is made, so LanguageStrings.First
		// below is this instance and not one left by an earlier test.
		ClearStatics(typeof(LanguageStrings));
		new GameObject("Global State").AddComponent<LanguageStrings>();
		m_controller = Add<SonicController>();
		m_popup = new GameObject("popup");
		// The popup starts hidden, so the asserts can tell that the trigger showed it.
		m_popup.SetActive(false);
		GameTutorialPopup popup = m_popup.AddComponent<GameTutorialPopup>();
		Receiver root = AddChild<Receiver>(popup, "root");
		root.m_hide = m_popup;
		m_label = AddChild<UILabel>(popup, "label");
		Set(popup, "m_root", root.gameObject);
		Set(popup, "m_label", m_label.gameObject);
		m_hud = Add<TutorialHUD>();
		Set(m_hud, "m_popup", popup);
		Set(m_hud, "m_controller", m_controller);
	}

	/// <summary>
	/// A trigger of that kind beside a peer (the arrow it shows), awake.
	/// </summary>
	T Trigger<T>(string textId, bool isPause, SonicController.Type limit, out GameObject peer) where T : GameTutorialPopupTrigger
	{
		GameObject parent = new GameObject("triggers");
		GameObject go = new GameObject("trigger");
		go.SetActive(false);
		go.transform.parent = parent.transform;
		peer = new GameObject("arrow");
		peer.transform.parent = parent.transform;
		// The peer starts hidden, so showing and hiding it can be checked along with the popup.
		peer.SetActive(false);
		T trigger = go.AddComponent<T>();
		go.AddComponent<Receiver>();
		Set(trigger, "m_popupTextID", textId);
		Set(trigger, "m_isPause", isPause);
		Set(trigger, "m_controlLimit", limit);
		go.SetActive(true);
		return trigger;
	}

	[Fact]
	public void ATriggerShowsItsTextAndClosesOnItsTimerOrTheExpectedInput()
	{
		GameObject peer;
		Trigger<GameTutorialPopupTrigger>("TUTORIAL_MENU20", true, SonicController.Type.None, out peer).Trigger(m_hud);
		Assert.True(m_popup.activeSelf && peer.activeSelf);
		Assert.Equal(LanguageStrings.First.GetString("TUTORIAL_MENU20"), m_label.text);
		// A pausing popup stops game time and takes away all control.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(m_controller.isControl(SonicController.Type.All));

		// 1.2 s of real time, though the game is paused.
		Frames(33);
		Assert.True(m_popup.activeSelf);
		Frames(5);
		Assert.False(m_popup.activeSelf || peer.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// This popup does not pause and lets only Down through. Left input leaves it open for 60
		// frames, a Down closes it, and after that Left is allowed again.
		Trigger<GameTutorialPopupTrigger>("TUTORIAL_MENU21", false, SonicController.Type.Down, out peer).Trigger(m_hud);
		EngineRuntime.QueueAxis("Horizontal", -1f);
		Frames(60);
		Assert.True(m_popup.activeSelf);
		EngineRuntime.QueueAxis("Vertical", -1f);
		Frames(1);
		Assert.False(m_popup.activeSelf);
		EngineRuntime.QueueAxis("Horizontal", -1f);
		Frames(1);
		Assert.True(m_controller.isControl(SonicController.Type.Left));
	}

	[Fact]
	public void TheDashButtonStepWaitsForTheDashTutorialThenTheDive()
	{
		DashMeter meter = Add<DashMeter>();
		Add<SonicSplineTracker>();
		GameObject arrow;
		GameTutorialPopupTriggerDashButton trigger = Trigger<GameTutorialPopupTriggerDashButton>("TUTORIAL_MENU22", true, SonicController.Type.None, out arrow);
		// The wait is 0.5 s. The dash after 5 frames therefore falls inside it.
		Set(trigger, "m_arrowWait", 0.5f);
		trigger.Trigger(m_hud);

		// A dash before the arrow's wait is over does not end the dash tutorial.
		Frames(5);
		EventDispatch.GenerateEvent("OnFeverStarted");
		Frames(60);
		Assert.True(m_popup.activeSelf);
		// During the wait, the trigger's object gets exactly one OnClick.
		Assert.Equal(new[] { "OnClick" }, trigger.GetComponent<Receiver>().m_messages);
		// A dash after the wait ends the dash tutorial. It closes the popup and the arrow, and
		// starts the dive.
		EventDispatch.GenerateEvent("OnFeverStarted");
		Frames(1);
		Assert.False(m_popup.activeSelf || arrow.activeSelf);
		Assert.True(SonicSplineTracker.Tracker.IsDiving);
	}

	[Fact]
	public void ASuspendClosesThePopupAndResumesTimeEvenWhenItContinues()
	{
		GameObject peer;
		GameTutorialPopupTrigger trigger = Trigger<GameTutorialPopupTrigger>("TUTORIAL_MENU20", true, SonicController.Type.None, out peer);
		// With IsContinue set, the game stays paused after the timer closes the popup.
		trigger.IsContinue = true;
		trigger.Trigger(m_hud);
		Frames(40);
		Assert.False(m_popup.activeSelf);
		Assert.Equal(0f, Time.timeScale);

		trigger.Trigger(m_hud);
		// A suspend closes a shown popup and brings time back to 1, even when the popup continues.
		EventDispatch.GenerateEvent("OnGameSuspended");
		Assert.False(m_popup.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}
}
