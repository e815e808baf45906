using System.Linq;
using IntSystem;
using UnityEngine;
using Xunit;

/// <summary>
/// The background's time of day: moved on every few springs, reset to morning.
/// </summary>
public class RunBackgroundTests : RunTests
{
	[Fact]
	public void EveryFewSpringsTheTimeOfDayMovesOnAndAResetReturnsToMorning()
	{
		BGTimeManager background = Add<BGTimeManager>();
		Material sky = new Material(""), scenics = new Material(""), coral = new Material("");
		// Four distinct colours, one per time of day, so each step can be told apart.
		Color[] colours = Enumerable.Range(0, 4).Select(i => new Color(i / 4f, 0f, 0f, 1f)).ToArray();
		Light sun = Add<Light>();
		Set(background, "m_skydomeMat", sky);
		Set(background, "m_scenicsMat", scenics);
		Set(background, "m_coralMat", coral);
		Set(background, "m_horizonMat", new Material(""));
		foreach (string field in new[] { "m_horizonCols", "m_scenicsCols", "m_surfaceCols", "m_coralCols", "m_sunCols" })
		{
			Set(background, field, colours);
		}
		Set(background, "m_sunLight", sun);
		// Two springs per step: after Easy then Hard the time moves to 1.
		Set(background, "m_waitTime", 2);
		Add<BuildReef>();
		Frames(1);

		// The run's load ends in the morning.
		EventDispatch.GenerateEvent("OnLoadFadeOutEnd");
		Assert.Equal("ssh_skydome_01", sky.GetTexture("_MainTex").name);
		Assert.Equal(colours[0], sun.color);

		EventDispatch.GenerateEvent("OnSpringStart", SpringTV.Type.Easy);
		Assert.Equal(0, BGTimeManager.CurrentTime);
		EventDispatch.GenerateEvent("OnSpringStart", SpringTV.Type.Hard);
		Assert.Equal(1, BGTimeManager.CurrentTime);
		Assert.Equal(new[] { "ssh_skydome_02", "ssh_distant_scenics_02", "ssh_coral_02" }, new[] { sky, scenics, coral }.Select(m => m.GetTexture("_MainTex").name));
		Assert.Equal(colours[1], sun.color);

		for (int i = 0; i < 6; i++)
		{
			EventDispatch.GenerateEvent("OnSpringStart", SpringTV.Type.Normal);
		}
		// Six more springs are three more steps, 1 + 3 = 4, which wraps back to morning.
		Assert.Equal(0, BGTimeManager.CurrentTime);
		Assert.Equal("ssh_skydome_01", sky.GetTexture("_MainTex").name);
		EventDispatch.GenerateEvent("OnSpringStart", SpringTV.Type.Normal);
		EventDispatch.GenerateEvent("OnSpringStart", SpringTV.Type.Normal);
		// Two springs move the time to 1 first, so the reset has something to undo.
		EventDispatch.GenerateEvent("OnGameReset");
		Assert.Equal(0, BGTimeManager.CurrentTime);
		Assert.Equal("ssh_skydome_01", sky.GetTexture("_MainTex").name);
		Assert.Equal(colours[0], sun.color);
	}
}
