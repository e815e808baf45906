using System;
using System.Collections.Generic;
using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The packed database of ServerData/ read into its tables, the look-ups on them, and the ability
/// bonuses, names and texts that DataMediator builds from them.
/// </summary>
public class DataLookupTests : SceneTest
{
	public DataLookupTests()
	{
		foreach (Type type in new[] { typeof(FileVersionManager), typeof(DbManager), typeof(LanguageStrings), typeof(CharacterManager) })
		{
			ClearStatics(type);
		}
		RunModifierStorage.UseItemIDList.Clear();
		new GameObject("Global State").AddComponent<LanguageStrings>();
		FileVersionManager.Create();
		DbManager.Create();
		DbManager.Instance.ReDownload();
		Assert.True(DbManager.Instance.IsLoaded);
		Assert.False(DbManager.Instance.IsFailed);
	}

	[Fact]
	public void ThePackedFileIsReadIntoTablesThatAnswerTheLookups()
	{
		DbManager db = DbManager.Instance;
		Assert.Equal(new[] { 0, 1, 0, 0, 1, 1, 0, 0, 0 }, db.GetRoadPattern(Constants.MakeId(Constants.ID_TYPE_MILEAGE_ROAD_CHIP, 1)));
		Assert.Null(db.GetRoadPattern(Constants.MakeId(Constants.ID_TYPE_MILEAGE_ROAD_CHIP, 9)));
		DbMission mission = db.GetDbCtrMission().GetDbMission(2);
		Assert.Equal(5, mission.Star3);
		Assert.Equal(2, mission.GetTerms(1).Type);
		Assert.Equal(-1, mission.GetTerms(3).Type);
		Assert.Null(db.GetDbCtrMission().GetDbMission(4));
		Assert.Equal(10f, db.GetDbCtrGame().GetDbGameInfo().MagnetDuration);
		Assert.Equal(100f, db.GetDbCtrGame().GetDbGameInfo().FeverCount);
		Assert.Equal(0L, DataMediator.GetCharacterOpenDateByIndex(1));
		Assert.True(DataMediator.GetCharacterCloseDateByIndex(1) > DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		Assert.True(DataMediator.GetCharacterOpenDateByIndex((int)CharacterManager.Type.FiveKnights) > DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		Assert.Equal(800010, DataMediator.GetItemAbilityIdById(110002));
		Assert.True(DataMediator.IsTimeByIndex(Constants.Ability.INDEX_INCREASE_MAGNET_TIME));
		Assert.False(DataMediator.GetIsExistAbilityLevelParamByIndex(Constants.Ability.INDEX_MAGNET_DURING_FEVER));
	}

	[Fact]
	public void StagesAreDrawnByWeightAndPutBackWhenATableRunsOut()
	{
		DbCtrStageChange stages = DbManager.Instance.GetDbCtrStageChange();
		System.Random random = new System.Random(5);
		Func<int, int, int[]> draw = (table, count) => Enumerable.Range(0, count).Select(i => stages.GetNextStage(table, random)).OrderBy(s => s).ToArray();
		stages.InitSelect();
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 1 }, draw(0, 6));
		Assert.Equal(new[] { 1, 1, 2 }, draw(1, 3));
		Assert.Equal(0, stages.GetNextStage(7, random));
	}

	[Fact]
	public void ModifiedDataAddsTheCharactersSkillsAndTheEquippedItems()
	{
		CharacterManager.SetCurrentCharacterId(Constants.MakeId(Constants.ID_TYPE_CHARACTER, 0));
		Add<ServerInterface>();
		ServerInterface.PlayerState.m_characterStates.Add(new ServerCharacterState());
		List<ServerSkillData> skills = ServerInterface.PlayerState.CharacterState(CharacterManager.Type.Sonic).SkillList;
		skills.Add(new ServerSkillData { skillId = 1, level = 2 });
		skills.Add(new ServerSkillData { skillId = 5, level = 1 });
		RunModifierStorage.UseItemIDList.Add(110002);
		RunModifierStorage.UseItemIDList.Add(110002);

		PlayerModifiedData data = DataMediator.MakePlayerModifiedData(false);
		Assert.Equal(10f, data.MagnetDuration);
		Assert.Equal(4, data.GetAbilityCount());
		Assert.Equal(2f, data.GetAbilityDataById(800013).GetValue());
		Assert.Equal(1f, data.GetAbilityDataById(800001).GetValue());
		Assert.False(data.IsExistAbilityData(800029));
		PlayerModifiedData.AbilityData rings = data.GetAbilityDataById(800010);
		Assert.Equal(1, rings.GetModifierCount());
		Assert.Equal(0.4f, rings.GetValue(), 3);

		data = DataMediator.MakePlayerModifiedData(true);
		Assert.Equal(5f, data.GetAbilityDataById(800013).GetValue());
		Assert.True(data.IsExistAbilityData(800029));

		Assert.Equal("Rings +20%", DataMediator.GetNameById(110002));
		Assert.Equal("Get 20% more rings.", DataMediator.GetExpById(110002));
		Assert.Equal("Character 5", DataMediator.GetNameById(Constants.MakeId(Constants.ID_TYPE_CHARACTER, 4)));
		Assert.Equal("Longer magnet. +2 s", DataMediator.GetCharacterSkillMessage(1, 0, 2));
		Assert.Equal("Longer magnet (not learned). ", DataMediator.GetCharacterSkillMessage(1, 0, 0));
		Assert.Equal("Pulls in field items; crushes enemies in fever.", DataMediator.GetCharacterSkillMessage(5, 0, 1));
		Assert.Equal("You got Rings x3.", DataMediator.MakeAcquiredMessage(Constants.MakeId(Constants.ID_TYPE_RING, 0), 3));
	}
}
