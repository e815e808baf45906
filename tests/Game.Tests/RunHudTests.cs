using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The run's HUD: counters, overlays, floating counts, the mission status icons, the mission
/// timer and the clear and fail messages, driven by the run's events.
/// </summary>
public class RunHudTests : RunTests
{
	static GameObject Child(Component parent, bool active = false)
	{
		GameObject child = new GameObject("child");
		child.transform.parent = parent.transform;
		// Children start inactive so the tests see the overlays turn them on.
		child.SetActive(active);
		return child;
	}

	[Fact]
	public void CountersAndOverlaysFollowTheRunsEvents()
	{
		UILabel distance = Add<UILabel>();
		distance.gameObject.AddComponent<DistanceCountHUD>();
		UISprite fever = Add<UISprite>();
		fever.gameObject.AddComponent<FeverCountHUD>();
		Add<DashMeter>().FeverCount = 12;
		FeverDisplay feverOverlay = Add<FeverDisplay>();
		GameObject feverChild = Child(feverOverlay);
		Set(feverOverlay, "m_child", feverChild);
		Set(feverOverlay, "m_tweener", feverChild.AddComponent<TweenScale>());
		DashDisplay dashOverlay = Add<DashDisplay>();
		GameObject[] dashChildren = { Child(dashOverlay), Child(dashOverlay) };
		dashChildren[0].AddComponent<TweenScale>().enabled = false;
		Set(dashOverlay, "m_children", dashChildren);
		UITexture ring = Add<UITexture>();
		ring.gameObject.AddComponent<FlyingRingHUD>();
		Texture texture = new Texture2D(4, 4);
		Set(Add<RingAnimeTexture>(), "m_texture", texture);

		ScoreTracker.SonicDistanceTravelled = 1234.9f;
		Frames(1);
		// 1234.9 m is floored to 1,234.
		Assert.Equal("1,234", distance.text);
		// A fever count of 12 shows as 9, capped at the largest digit.
		Assert.Equal("RingsGet_Fig_9", fever.spriteName);

		EventDispatch.GenerateEvent("OnFeverStarted");
		EventDispatch.GenerateEvent("OnRocketDashStart", default(HeadstartMonitor.Type));
		EventDispatch.GenerateEvent("OnRunningStart");
		Assert.True(feverChild.activeSelf);
		Assert.True(dashChildren.All(child => child.activeSelf));
		Assert.True(dashChildren[0].GetComponent<TweenScale>().enabled);
		Assert.Same(texture, ring.mainTexture);

		EventDispatch.GenerateEvent("OnDashStop");
		EventDispatch.GenerateEvent("OnRocketDashEnd", default(HeadstartMonitor.Type));
		EventDispatch.GenerateEvent("OnLoadFadeOutEnd");
		EventDispatch.GenerateEvent("OnNewGameStarted");
		// After the stop, end, fade and new-game events the overlays are off and the counters
		// start over.
		Assert.False(feverChild.activeSelf);
		Assert.False(dashChildren[1].activeSelf);
		Assert.Null(ring.mainTexture);
		Assert.Equal("0", distance.text);
	}

	[Fact]
	public void PickedUpRingsAndCountsFloatUpWithTheirDigits()
	{
		FloatingGetRing pickup = Add<FloatingGetRing>();
		GameObject root = Child(pickup);
		TweenScale tween = root.AddComponent<TweenScale>();
		tween.duration = 0.5f;
		tween.eventReceiver = pickup.gameObject;
		tween.callWhenFinished = "OnAnimationEnd";
		GameObject[] groups = { Child(root.transform), Child(root.transform), Child(root.transform) };
		// Group n holds n digit sprites, for counts of one to three digits.
		UISprite[][] digits = Enumerable.Range(1, 3).Select(n => Enumerable.Range(0, n).Select(i => AddChild<UISprite>(groups[n - 1].transform)).ToArray()).ToArray();
		Set(pickup, "m_rootObject", root);
		Set(pickup, "m_digitObjects", groups);
		Set(pickup, "m_spriteObjects", new GameObject[0]);
		Set(pickup, "m_digit1Sprites", digits[0]);
		Set(pickup, "m_digit2Sprites", digits[1]);
		Set(pickup, "m_digit3Sprites", digits[2]);
		Frames(1);

		EventDispatch.GenerateEvent("PlayRingPickup", 125);
		Assert.True(root.activeSelf);
		// 125 has three digits, so only the third group shows. Its sprites run from the ones
		// place.
		Assert.Equal(new[] { false, false, true }, groups.Select(group => group.activeSelf));
		Assert.Equal(new[] { "RingsGet_Fig_5", "RingsGet_Fig_2", "RingsGet_Fig_1" }, digits[2].Select(sprite => sprite.spriteName));
		Frames(20);
		// Once the 0.5 s tween ends, OnAnimationEnd hides the root.
		Assert.False(root.activeSelf);
		EventDispatch.GenerateEvent("PlayRingPickup", 1000);
		// 1000 has four digits and no group fits it, so none is shown.
		Assert.True(groups.All(group => !group.activeSelf));

		// A shield count floats above its source for a second, fading over the last half.
		GameObject container = new GameObject("shield");
		UISprite icon = AddChild<UISprite>(container.transform);
		HudContent_FloatingCount count = new HudContent_FloatingCount(container, 1f, null, HudContent_FloatingCount.Type.Shield);
		Assert.False(container.activeSelf);
		EventDispatch.GenerateEvent("OnSetCount", HudContent_FloatingCount.Type.Slip, 2);
		// A count of another type is ignored.
		Assert.False(container.activeSelf);
		EventDispatch.GenerateEvent("OnSetCount", HudContent_FloatingCount.Type.Shield, 12);
		// 12 is capped at 9 here too.
		Assert.Equal("fig_ef_9", icon.spriteName);
		System.Action<int> floatFrames = n =>
		{
			for (int i = 0; i < n; i++)
			{
				Frames(1);
				// Each update is given the source position; the count rises above it and fades
				// from there.
				count.Update(new Vector3(1f, 2f, 0f));
			}
		};
		floatFrames(21);
		Assert.Equal(2.3f, container.transform.position.y, 3);
		Assert.Equal(0.6f, icon.alpha, 3);
		floatFrames(10);
		Assert.False(container.activeSelf);
	}

	[Fact]
	public void TheMissionHudShowsTheTermsStatusTheTimerAndTheEnd()
	{
		CountStatusHUD[] icons = new[] { MissionManager.emType.Pearl, MissionManager.emType.Spikes, MissionManager.emType.Time }.Select(type =>
		{
			CountStatusHUD icon = Add<CountStatusHUD>();
			icon.Type = type;
			foreach (string field in new[] { "m_completeObj", "m_notCompleteObj", "m_cautionObj" })
			{
				Set(icon, field, Child(icon, true));
			}
			return icon;
		}).ToArray();
		Frames(1);
		// Mission 3 is started before the timer is added, so the timer reads a running mission.
		MissionManager manager = StartMission(3);
		MissionTimerHUD timer = Add<MissionTimerHUD>();
		Receiver toggle = timer.gameObject.AddComponent<Receiver>();
		UISprite[] digits = Enumerable.Range(0, 5).Select(i => AddChild<UISprite>(timer)).ToArray();
		Set(timer, "m_spriteImage", digits);
		Set(timer, "m_spriteNameFormat", "num_{0}");
		Set(timer, "m_ColorTimeUp", new Color(1f, 0f, 0f, 1f));

		// Pearls are counted up to their term, spikes warned of, the time goal not shown.
		Assert.Equal(new[] { false, true, false }, new[] { "m_completeObj", "m_notCompleteObj", "m_cautionObj" }.Select(f => Get<GameObject>(icons[0], f).activeSelf));
		Assert.True(Get<GameObject>(icons[1], "m_cautionObj").activeSelf);
		Assert.False(Get<GameObject>(icons[2], "m_notCompleteObj").activeSelf);
		ScoreTracker.PearlCount = 30;
		ScoreTracker.SonicRunningTime = 45.5f;
		Frames(2);
		Assert.True(Get<GameObject>(icons[0], "m_completeObj").activeSelf);

		// 14.5 s left shows as 0:14.50, in white; under 10 s in the time-up colour.
		Assert.Equal("num_0,num_5,num_4,num_1,num_0", string.Join(",", digits.Select(d => d.spriteName)));
		Assert.Equal(Color.white, digits[0].color);
		ScoreTracker.SonicRunningTime = 55f;
		Frames(1);
		// 55 s run leaves 5 s, under 10, so the digits turn the time-up colour.
		Assert.Equal(new Color(1f, 0f, 0f, 1f), digits[4].color);
		EventDispatch.GenerateEvent("OnHudVisibility", true, default(HudDisplay.VisibilityState), GameState.Mode.Menu);
		EventDispatch.GenerateEvent("OnHudVisibility", true, default(HudDisplay.VisibilityState), GameState.Mode.Menu);
		// The same visibility twice sends only one OnClick.
		Assert.Equal(new[] { "OnClick" }, toggle.m_messages);

		// A clear and a failure of a mission are shown by their own messages.
		GameObject end = new GameObject("end");
		end.SetActive(false);
		MissionFinishHUD finish = end.AddComponent<MissionFinishHUD>();
		Receiver shown = end.AddComponent<Receiver>();
		foreach (string field in new[] { "m_clearObj", "m_failedObj", "m_finishObj", "m_retireObj" })
		{
			Set(finish, field, Child(finish, true));
		}
		end.SetActive(true);
		Assert.False(Get<GameObject>(finish, "m_clearObj").activeSelf);
		EventDispatch.GenerateEvent("OnMissionClearOn");
		// The failure is drawn by a coroutine, so a frame passes before its message.
		manager.StartCoroutine(manager.DrawFailed());
		Frames(1);
		GameState.SetGameMode(GameState.GameMode.Event);
		EventDispatch.GenerateEvent("OnMissionClearOn");
		// The mission clear, the failure and the event-mode clear each send their own message, in
		// that order.
		Assert.Equal(new[] { "OnClick", "OnDoubleClick", "OnPress" }, shown.m_messages);
	}
}
