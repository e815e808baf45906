/*
 * Checks the static PlayRatingScore counters, whose accuracies change only when recalculated, and
 * the grades given to them. Also checks that a file version survives a runtime reset by way of the
 * saved preferences.
 */
using Belletra;
using UnityEngine;
using Xunit;

public class RatingAndVersionTests : SceneTest
{
	[Fact]
	public void AccuraciesGradeGoldSilverCopper()
	{
		PlayRatingScore.TotalRings = 10;
		PlayRatingScore.GetsRings = 8;
		PlayRatingScore.RecalculationRingAccuracy();
		// Eight of ten rings gives 80 percent, which grades gold.
		Assert.Equal(80.0f, PlayRatingScore.RingAccuracy);
		Assert.Equal(PlayRatingScore.enPlayRating.enGold, PlayRatingScore.GetRingRating());

		PlayRatingScore.TotalEnemy = 10;
		PlayRatingScore.DestroyEnemy = 5;
		PlayRatingScore.RecalculationEnemyAccuracy();
		// Five of ten enemies gives 50 percent, which grades silver.
		Assert.Equal(PlayRatingScore.enPlayRating.enSilver, PlayRatingScore.GetEnemyRating());

		PlayRatingScore.ResetEnemyCount();
		PlayRatingScore.RecalculationEnemyAccuracy();
		// With no enemies the accuracy is 0, not a division by zero, and grades copper.
		Assert.Equal(0f, PlayRatingScore.EnemyAccuracy);
		Assert.Equal(PlayRatingScore.enPlayRating.enCopper, PlayRatingScore.GetEnemyRating());

		PlayRatingScore.AerialCount = 2;
		Assert.Equal(PlayRatingScore.enPlayRating.enSilver, PlayRatingScore.GetAerialRating());
		PlayRatingScore.ResetAerialCount();
		Assert.Equal(PlayRatingScore.enPlayRating.enCopper, PlayRatingScore.GetAerialRating());

		// Resetting the counts keeps the last accuracy until it is recalculated.
		PlayRatingScore.ResetRingCount();
		Assert.Equal(80.0f, PlayRatingScore.RingAccuracy);
	}

	[Fact]
	public void FileVersionUpdatesAgainstTheServerAndPersists()
	{
		ClearStatics(typeof(FileVersionManager));
		FileVersionManager.Create();
		FileVersionInfo info = FileVersionManager.Instance.GetInfo(Constants.FILE_DATABASE);
		Assert.Equal(0, info.currentVersion);
		Assert.Null(FileVersionManager.Instance.GetInfo("unknown"));

		FileVersionManager.Instance.Set(Constants.FILE_DATABASE, 3);
		// The server version 3 is above the current 0, so an update is due until
		// UpdateCurrentVersion adopts it.
		Assert.True(info.IsUpdate());
		info.UpdateCurrentVersion();
		Assert.False(info.IsUpdate());

		// A new start reads the saved version back from the preferences file.
		EngineRuntime.Reset();
		// The data path is set back to the test's directory after the reset, so the new info reads
		// the saved version 3.
		Application.persistentDataPath = m_dataDir;
		FileVersionInfo reloaded = new FileVersionInfo(Constants.FILE_DATABASE, 0);
		Assert.Equal(3, reloaded.currentVersion);
		reloaded.SetNewVersion(2, "db_2.bin");
		// Server version 2 is below the saved 3, so no update is due.
		Assert.False(reloaded.IsUpdate());

		reloaded.ResetCurrentVersion();
		Assert.True(reloaded.IsUpdate());
		// ResetCurrentVersion makes the update due again and keeps the server file name.
		Assert.Equal("db_2.bin", reloaded.serverName);
	}
}
