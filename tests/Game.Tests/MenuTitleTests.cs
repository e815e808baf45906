/*
 * Checks the title screen and its touch area. The first test builds TitleManager with a loading
 * flow, a fade, an atlas and a Press Start button set into its fields. It then steps frames
 * through flow-in, the wait for Press Start and flow-out, counting the transition callbacks so
 * each transition is seen to end once. The second test moves TitleTouch while a banner is open.
 */
using Belletra;
using UnityEngine;
using Xunit;

public class MenuTitleTests : MenuTests
{
	[Fact]
	public void TitleLoadsFlowsInWaitsForPressStartAndFlowsOut()
	{
		TitleManager title = Add<TitleManager>();
		LoadingScreenFlow flow = AddChild<LoadingScreenFlow>(title);
		LoadingScreenTypeFade fade = AddChild<LoadingScreenTypeFade>(flow);
		ReferenceAtlas atlas = AddChild<ReferenceAtlas>(title);
		GameObject pressStart = PopupBase.AddButton(title.gameObject, "Press Start", title.gameObject, "Trigger_PressStart");
		Set(title, "m_screenFlow", flow);
		Set(title, "m_refAtlas", new[] { atlas });
		Set(title, "m_pressStart", pressStart);
		Frames(1);
		int ins = 0;
		int outs = 0;
		// Counters fed by the transition callbacks, so the test can check that each transition
		// ended exactly once.
		title.TransitionInEnd = (index, count) => ins++;
		title.TransitionOutEnd = (index, count) => outs++;

		title.StartFlow();
		Frames(2);
		Assert.True(title.IsBusy);
		Assert.False(title.IsReady);
		// Twenty frames are enough for the flow-in to end and leave the title ready.
		Frames(20);
		Assert.True(title.IsReady);
		Assert.Equal(1, ins);

		title.WaitPressStart();
		Assert.False(title.IsPressStart());
		// OnClick reaches Trigger_PressStart, the message the button was added with.
		pressStart.SendMessage("OnClick");
		Assert.True(title.IsPressStart());

		Frames(30);
		// The title stays busy after Press Start until EndFlow runs the flow-out.
		Assert.True(title.IsBusy);
		title.EndFlow();
		Frames(20);
		Assert.Equal(1, outs);
		Assert.False(title.IsBusy);
		Assert.False(fade.gameObject.activeSelf);
	}

	[Fact]
	public void TouchAreaMovesDownWhileABannerShows()
	{
		TitleTouch touch = Add<TitleTouch>();
		UITexture background = AddChild<UITexture>(touch);
		Set(touch, "m_testBG", background);
		SocialPlatform.Init(Add<NoahHandler>());
		Frames(1);
		Assert.False(background.gameObject.activeSelf);

		NoahHandler.Instance.IsOpenBanner = true;
		Frames(1);
		// While a banner is open the touch area sits 600 units lower; it returns to 0 when the
		// banner closes.
		Assert.Equal(-600f, touch.transform.localPosition.y);
		NoahHandler.Instance.IsOpenBanner = false;
		Frames(1);
		Assert.Equal(0f, touch.transform.localPosition.y);
	}
}
