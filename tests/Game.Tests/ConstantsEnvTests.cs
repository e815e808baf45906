using Belletra;
using UnityEngine;
using Xunit;

public class ConstantsEnvTests : SceneTest
{
	[Fact]
	public void IdsCarryTheirTypeAndIndex()
	{
		int id = Constants.MakeId(Constants.ID_TYPE_CHARACTER, 12345);
		Assert.Equal(302345, id);
		Assert.Equal(Constants.ID_TYPE_CHARACTER, Constants.GetIdType(id));
		Assert.Equal(2345, Constants.GetIdIndex(id));
		Assert.Equal(-1, Constants.GetIdIndex(0));
		Assert.Equal(0, Constants.GetIdType(-5));

		int road = Constants.Mileage.MakeRoadId(2, 7);
		Assert.Equal(2, Constants.Mileage.GetIdLocationType(road));
		Assert.Equal(7, Constants.Mileage.GetIdLandType(road));
		Assert.Equal(0, Constants.Mileage.MakeRoadId(-1, 0));
		Assert.Equal(Constants.MakeId(Constants.ID_TYPE_ABILITY, 3), Constants.Ability.GetID(3));
	}

	[Fact]
	public void QuantitiesPickTheirPackageId()
	{
		Assert.Equal(900000, Constants.MakeIdByQuantity(Constants.ID_TYPE_RED_STAR_RING, 29));
		Assert.Equal(900001, Constants.MakeIdByQuantity(Constants.ID_TYPE_RED_STAR_RING, 30));
		Assert.Equal(900002, Constants.MakeIdByQuantity(Constants.ID_TYPE_RED_STAR_RING, 200));
		Assert.Equal(910001, Constants.MakeIdByQuantity(Constants.ID_TYPE_RING, 4500));
		Assert.Equal(920000, Constants.MakeIdByQuantity(Constants.ID_TYPE_ENERGY, 99));
		Assert.Equal(0, Constants.MakeIdByQuantity(Constants.ID_TYPE_CHAO, 1));
	}

	[Fact]
	public void RuleAndEventTypesClassify()
	{
		Assert.Equal(6, Constants.Multiplay.GetTextOffset(Constants.Multiplay.TYPE_SPEED_LEVEL));
		Assert.Equal(3, Constants.Multiplay.GetTextOffset(Constants.Multiplay.TYPE_LONG_RUN));
		Assert.Equal(3000f, Constants.Multiplay.GetLimitedDistance(Constants.Multiplay.TYPE_TIME_ATTACK));
		Assert.Equal(0f, Constants.Multiplay.GetLimitedDistance(Constants.Multiplay.TYPE_LONG_RUN));
		Assert.Equal(Constants.Multiplay.TYPE_TIME_ATTACK, Constants.Multiplay.ClampRuleId(27));
		Assert.Equal(Constants.Multiplay.TYPE_SPEED_LEVEL, Constants.Multiplay.ClampRuleId(28));
		Assert.True(Constants.Event.IsBest(Constants.Event.TYPE_ORB_BEST));
		Assert.True(Constants.Event.IsTotal(Constants.Event.TYPE_RING_TOTAL));
		Assert.True(Constants.Tutorial.IsInduce(7));
		Assert.False(Constants.Tutorial.IsInduce(8));
	}

	[Fact]
	public void ServerAndFileUrlsFollowTheServerType()
	{
		Env.ActionServerType action = Env.actionServerType;
		Env.FileServerType file = Env.fileServerType;
		try
		{
			Env.actionServerType = Env.ActionServerType.PC;
			Env.fileServerType = Env.FileServerType.PC;
			Assert.Equal("http://localhost/sdl/", Env.ActionServerURL);
			Assert.True(Env.IsServerTypePC());
			Assert.True(Env.IsNoahDebugMode);

			string url = Env.MakeFileURL("update_list.csv", false);
			Assert.Equal("file://" + Application.dataPath + "/../../ServerData/Win/update_list.csv", url);
			string common = Env.MakeFileURL("message.txt", true);
			Assert.EndsWith("/../../ServerData/Common/_" + Language.GetExtension().ToLower() + "/message.txt", common);
			Assert.Equal("file://" + Application.persistentDataPath + "/.Win/a.bin", Env.MakeStorageFilePath("a.bin", false));

			Env.fileServerType = Env.FileServerType.RELEASE;
			Env.actionServerType = Env.ActionServerType.RELEASE;
			url = Env.MakeFileURL("update_list.csv", false);
			Assert.StartsWith("http://dl.game-cdn.example/", url);
			Assert.EndsWith("/client_data_pro/Win/update_list.csv", url);
			Assert.False(Env.IsNoahDebugMode);
		}
		finally
		{
			Env.actionServerType = action;
			Env.fileServerType = file;
		}
	}
}
