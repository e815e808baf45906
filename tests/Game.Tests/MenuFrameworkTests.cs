/*
 * Tests GuiTrigger's show and hide, the global and per-button blocks, and DialogStack's popups.
 * Receiver logs the transition events, and Counter is a MonoBehaviour that serves as a button's
 * target.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the menus rest on: transitions, button blocks, the dialog stack and its popups.
/// </summary>
public class MenuFrameworkTests : MenuTests
{
	class Receiver
	{
		public List<bool> m_transitions = new List<bool>();

		/// <summary>
		/// Logs true when a transition starts and false when it ends.
		/// </summary>
		void Event_OnGuiTransition(bool started)
		{
			m_transitions.Add(started);
		}
	}

	class Counter : MonoBehaviour
	{
		public int m_presses;

		void Trigger_Press()
		{
			m_presses++;
		}
	}

	[Fact]
	public void TriggerShowsAndHidesItsPanelOverTheTransition()
	{
		GuiTrigger trigger = Add<GuiTrigger>();
		Receiver receiver = new Receiver();
		EventDispatch.RegisterInterest("OnGuiTransition", receiver);
		Assert.True(trigger.Idling);

		trigger.Show();
		Assert.True(trigger.Visible && trigger.Transition && trigger.Panel.activeSelf);
		Frames(SETTLE);
		Assert.False(trigger.Transition);
		trigger.Hide();
		// Four frames into the hide the panel is still up; it goes inactive only when the
		// transition ends.
		Frames(4);
		Assert.True(trigger.Panel.activeSelf);
		Assert.False(trigger.Idling);
		Frames(SETTLE);
		Assert.True(trigger.Idling);
		Assert.False(trigger.Panel.activeSelf);
		// Show and Hide each report a start and then an end.
		Assert.Equal(new[] { true, false, true, false }, receiver.m_transitions);

		trigger.Show(false);
		Assert.True(trigger.Panel.activeSelf && !trigger.Transition);
	}

	[Fact]
	public void BlocksStopAGuardedButtonUntilAllAreLifted()
	{
		Counter counter = Add<Counter>();
		GameObject button = PopupBase.AddButton(counter.gameObject, "Go", counter.gameObject, "Trigger_Press");
		GuiButtonBlocker blocker = button.AddComponent<GuiButtonBlocker>();

		// Two modes are blocked, so lifting one still leaves the button blocked by the other.
		GuiTrigger.ButtonBlockOn(GuiTrigger.eButtonBlockMode.Error);
		GuiTrigger.ButtonBlockOn(GuiTrigger.eButtonBlockMode.Login);
		Frames(1);
		button.SendMessage("OnClick");
		GuiTrigger.ButtonBlockOff(GuiTrigger.eButtonBlockMode.Error);
		Frames(1);
		button.SendMessage("OnClick");
		Assert.Equal(0, counter.m_presses);

		GuiTrigger.ButtonBlockOff(GuiTrigger.eButtonBlockMode.Login);
		Frames(1);
		button.SendMessage("OnClick");
		Assert.Equal(1, counter.m_presses);
		// A blocker can also block its button on its own, with no global block on.
		blocker.Blocked = true;
		button.SendMessage("OnClick");
		Assert.Equal(1, counter.m_presses);
	}

	[Fact]
	public void PopupsCloseLastFirstAndReportWhenHidden()
	{
		Add<DialogStack>();
		PopupMessage message = PopupBase.Create<PopupMessage>(DialogStack.Type.MessagePopup);
		message.SetOkContent("first", "title");
		bool hidden = false;
		message.TriggerOnHidden = () => hidden = true;
		PopupReward reward = PopupBase.Create<PopupReward>(DialogStack.Type.RewardPopup);
		reward.SetContent(1, "reward", 1200);
		reward.VisibleBackButton = false;
		Frames(SETTLE);
		// The reward popup shows 1200 as "1,200" and has no Back button, while the message's title
		// is still shown.
		Assert.True(Shows("1,200") && Shows("title"));
		Assert.Null(Button("Back"));

		// HideDialog closes only the top popup, the reward; the message stays open and its hidden
		// callback has not run.
		DialogStack.HideDialog();
		Frames(SETTLE);
		Assert.True(DialogStack.GetDialogTrigger(DialogStack.Type.RewardPopup).Idling);
		Assert.False(hidden);
		Press("OK");
		Assert.True(hidden);

		// Creating a type that is already on the stack returns the same popup, which is now
		// hidden.
		Assert.Same(message, PopupBase.Create<PopupMessage>(DialogStack.Type.MessagePopup));
		Assert.False(Shows("title"));
		DialogStack.HideAllDialogs();
		Frames(SETTLE);
		Assert.True(DialogStack.GetDialogTrigger(DialogStack.Type.MessagePopup).Idling);
	}
}
