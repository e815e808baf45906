using System.Linq;
using Belletra;
using Xunit;
using Type = MissionManager.emType;

/// <summary>
/// The mission manager in a run: terms from the database, the counters checked each frame, the
/// clear sequence and the failures, the stars, the spring types, the timer and the retry.
/// </summary>
public class RunMissionTests : RunTests
{
	[Fact]
	public void AMissionsTermsAreCheckedEachFrameAndAClearPlaysItsSequence()
	{
		// Mission 3: run 60 seconds (a goal), at least 30 pearls, no spike hit; star 2 is Amy's.
		CharacterManager.SetCurrentCharacterId(Constants.MakeId(Constants.ID_TYPE_CHARACTER, 3));
		MissionManager manager = StartMission(3);
		// Only the pearl and spike terms get HUD icons; the time goal does not.
		Assert.Equal(new[] { "OnInitOtherCountHUD 0 Orb", "OnInitOtherCountHUD 1 Spikes" }, m_heard);
		Assert.Equal(MissionManager.emLimit.Over, manager.Contents[(int)Type.Pearl].Type);
		Assert.Equal(3f, manager.Difficulty);

		ScoreTracker.PearlCount = 30;
		ScoreTracker.SonicRunningTime = 59.5f;
		// 30 pearls are not enough on their own: the clear waits for the 60 s goal.
		Frames(1);
		Assert.False(manager.IsFinish);
		ScoreTracker.SonicRunningTime = 60f;
		SonicSplineTracker.Tracker.Handling.SpeedLevel = 7;
		Frames(3);
		Assert.True(manager.IsComplete);
		Assert.True(SonicSplineTracker.Tracker.Invulnerable);
		// The first two heard entries are the HUD setup lines.
		Assert.Equal(new[] { "OnMissionComplete", "OnMissionClearOn" }, m_heard.Skip(2));
		Assert.Equal(7, manager.GetStarCount());

		// The forced spring comes 2 s after the clear, the game over 3 s later.
		Frames(55);
		Assert.False(SonicSplineTracker.Tracker.IsSpringJumping);
		Frames(10);
		Assert.True(SonicSplineTracker.Tracker.IsSpringJumping);
		Assert.Equal("RequestDisplayHUD False", m_heard.Last());
		// Counted from the spring, the game over is not yet due after 80 frames.
		Frames(80);
		Assert.DoesNotContain("OnGameFinished", m_heard);
		Frames(10);
		Assert.Equal(new[] { "OnMissionClearOff", "OnGameFinished" }, m_heard.Skip(5));
		Assert.False(SonicSplineTracker.Tracker.Invulnerable);
	}

	[Fact]
	public void ABrokenLimitOrAMissedTermForcesTheDeathAndNamesItsReason()
	{
		MissionManager manager = StartMission(3);
		PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.SpikeHurts] = 1;
		Frames(2);
		Assert.True(manager.IsFailed);
		// A single spike hit fails at once, forcing the death and naming spikes as the reason.
		Assert.Equal(Type.Spikes, manager.GetFailedReason());
		Assert.Equal("OnSonicDeath", m_heard.Last());
		Assert.Equal(0, manager.GetStarCount());

		// The goal reached with too few pearls fails too.
		PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.SpikeHurts] = 0;
		EventDispatch.GenerateEvent("OnSonicResurrection");
		ScoreTracker.SonicRunningTime = 60f;
		Frames(1);
		// Pearls are still 0, below the 30 needed, so the goal ends in a pearl failure.
		Assert.Equal(Type.Pearl, manager.GetFailedReason());

		// A death stops the checks and may be continued; a resurrection runs them again.
		EventDispatch.GenerateEvent("OnSonicResurrection");
		EventDispatch.GenerateEvent("OnSonicNearDeath");
		Assert.True(manager.IsAbleContinue);
		Assert.Equal(Type.Death, manager.GetFailedReason());
		Frames(1);
		Assert.True(manager.IsDeath);
	}

	[Fact]
	public void MissionTwoClearsAtItsGoalWithTheScoreAndNoMoreThanThreeEnemies()
	{
		MissionManager manager = StartMission(2);
		ScoreTracker.Score = 20000;
		PlayerStats.GetCurrentStats().m_trackedStats[(int)ScoreTracker.eTrackedStat.EnemyDestroyed] = 3;
		Frames(1);
		// Score and enemies are met, but the clear waits for the 1000 m goal.
		Assert.False(manager.IsFinish);
		ScoreTracker.SonicDistanceTravelled = 1000f;
		Frames(1);
		Assert.True(manager.IsComplete);
	}

	[Fact]
	public void GoalsSetByTheMultiplayRulesClearOnTheirOwn()
	{
		MissionManager manager = StartMission(0, m => m.SetGoal(Type.Distance, 1000));
		// A goal set this way adds no other counters to the HUD.
		Assert.DoesNotContain(m_heard, heard => heard.StartsWith("OnInitOtherCountHUD"));
		ScoreTracker.SonicDistanceTravelled = 999f;
		Frames(1);
		Assert.False(manager.IsFinish);
		ScoreTracker.SonicDistanceTravelled = 1000f;
		Frames(1);
		Assert.True(manager.IsComplete);
	}

	[Fact]
	public void TheTimerCountsDownOrUpAndTheExtendItemsAddToItsTermsOnce()
	{
		PowerUps.Active[PowerUps.Type.ExtendTime] = 30f;
		PowerUps.Active[PowerUps.Type.ExtendDistance] = 100f;
		MissionManager manager = StartMission(3);
		EventDispatch.GenerateEvent("OnNewGameStarted");
		// 60 s plus the 30 s extension gives 90. No distance term exists here, so the distance
		// extension adds nothing.
		Assert.Equal(90, manager.Contents[(int)Type.Time].Target);
		Assert.Equal(0, manager.Contents[(int)Type.Distance].Target);

		ScoreTracker.SonicRunningTime = 20f;
		// 90 - 20 = 70 s left; within the first 30 s the time counts as the extension.
		Assert.Equal(70f, manager.GetTime());
		Assert.Equal(MissionManager.emTimeType.Extend, manager.GetTimeType());
		ScoreTracker.SonicRunningTime = 50f;
		Assert.Equal(MissionManager.emTimeType.Normal, manager.GetTimeType());
		ScoreTracker.SonicRunningTime = 85f;
		// At 85 s only 5 s are left, so it is time-up.
		Assert.Equal(MissionManager.emTimeType.TimeUp, manager.GetTimeType());
		ScoreTracker.SonicRunningTime = 95f;
		// Past the target the time stays at 0, not -5.
		Assert.Equal(0f, manager.GetTime());

		manager.IsTimeCountUp = true;
		// Counting up shows the elapsed 95 s and no time-up.
		Assert.Equal(95f, manager.GetTime());
		Assert.Equal(MissionManager.emTimeType.Normal, manager.GetTimeType());
	}

	[Fact]
	public void SpringTypesAreDrawnFromTheMissionsTableAndMoveTheDifficulty()
	{
		// Mission 1 draws from table 0: Easy twice, Normal once, before the lots go back.
		MissionManager manager = StartMission(1);
		m_heard.Clear();
		manager.SettingRunningStart();
		// Starting the run announces the three lots drawn from the table.
		Assert.Equal(new[] { "Easy", "Easy", "Normal" }, m_heard.OrderBy(heard => heard));
		SpringTV.Type[] drawn = Enumerable.Range(0, 3).Select(i => manager.GetSpringType(1, TrackGenerator.Instance.Random)).ToArray();
		Assert.Equal(new[] { SpringTV.Type.Easy, SpringTV.Type.Easy, SpringTV.Type.Normal }, drawn.OrderBy(type => type));

		EventDispatch.GenerateEvent("OnSpringStart", SpringTV.Type.Hard);
		Assert.Equal(2f, manager.Difficulty);
		EventDispatch.GenerateEvent("OnSpringStart", SpringTV.Type.Easy);
		Assert.Equal(1f, manager.Difficulty);
	}

	[Fact]
	public void AResetClearsTheTermsAndAMissionRetryLoadsItsMission()
	{
		MissionManager manager = StartMission(1);
		GameState.RequestReset(GameState.Mode.Menu);
		// A reset back to the menu clears the busy flag and the terms.
		Assert.False(manager.IsBusy);
		Assert.False(manager.IsSetting(Type.Distance));

		GameState.SetGameMode(GameState.GameMode.Event);
		GameState.RetrySetting(2);
		GameState.RequestReset(GameState.Mode.Menu);
		// In event mode the retry setting is ignored and mission 1 stays.
		Assert.Equal(1, manager.Number);

		GameState.SetGameMode(GameState.GameMode.Mission);
		GameState.RequestReset(GameState.Mode.Menu);
		// In mission mode the reset loads the retry's mission 2 with its score term and server
		// data.
		Assert.Equal(2, manager.Number);
		Assert.Equal(20000, manager.Contents[(int)Type.Score].Target);
		Assert.Equal(2, manager.ServerData.missionId);
		Assert.Equal(2, manager.ServerData.status);
	}
}
