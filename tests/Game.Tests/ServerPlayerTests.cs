/*
 * Checks player and account requests against the in-process server: the player state, skills read
 * from the game's table and profile settings. It also covers account transfer, character unlocks,
 * last week's ranking, debug messages and paid purchases. Each test logs in a new account through
 * the base class, then sends requests with Succeeds or Fails and compares the replies and the
 * server world. RedStarRings fetches the item list again on each call to read the current count.
 */
using System.Collections.Generic;
using Belletra;
using UnityEngine;
using Xunit;

public class ServerPlayerTests : ServerTests
{
	[Fact]
	public void PlayerStateComesIntoTheSharedState()
	{
		Login();

		// The reply's argument is the same object as ServerInterface.PlayerState, not a separate
		// copy.
		ServerPlayerState state = (ServerPlayerState)Succeeds("ServerRetrievePlayerState")[0];

		Assert.Same(ServerInterface.PlayerState, state);
		Assert.Equal(300000, state.m_selectCharacterId);
		Assert.Equal(1, state.m_missionMapId);
		Assert.Equal(ServerCharacterState.CharacterStatus.Unlocked, state.CharacterState(CharacterManager.Type.Sonic).Status);
		Assert.Equal(ServerCharacterState.CharacterStatus.Locked, state.CharacterState(CharacterManager.Type.FiveKnights).Status);
		// States come even for locked characters, and Tails' state already lists four skills.
		Assert.Equal(4, state.CharacterState(CharacterManager.Type.Tails).SkillList.Count);
	}

	[Fact]
	public void TheServersSkillsAreReadFromTheGamesSkillTable()
	{
		// DbManager's statics are cleared and its default tables loaded before the login, so the
		// player state's skills resolve to ability values, 5 for ability 800013.
		ClearStatics(typeof(DbManager));
		DbManager.Create();
		DbManager.Instance.DefaultDownload();
		Login();
		Succeeds("ServerRetrievePlayerState");

		PlayerModifiedData data = DataMediator.MakePlayerModifiedData(true);
		Assert.Equal(5f, data.GetAbilityDataById(800013).GetValue());
	}

	[Fact]
	public void ProfileRequestsKeepWhatTheServerAccepted()
	{
		GameServer.User user = Login();

		Succeeds("ServerSetNickname", "Runner");
		// An empty nickname is refused, and "Runner" stays.
		Assert.Equal(ServerInterface.StatusCode.OtherError, Fails("ServerSetNickname", string.Empty));
		Succeeds("ServerSetBirth", 2001, 4);
		Succeeds("ServerSetTitle", 1);
		List<ServerTitleData> titles = (List<ServerTitleData>)Succeeds("ServerGetTitleList")[0];
		Succeeds("ServerSetTutorialComplete", 3);
		Succeeds("ServerChkAgreementNotice");

		Assert.Equal("Runner", ServerInterface.LoginState.m_nickName);
		Assert.False(ServerInterface.LoginState.IsFirstPlay);
		Assert.Equal(1, ServerInterface.PlayerState.m_titleId);
		// Only title 1, the one just set, has status 1; the other four have status 0.
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, titles.ConvertAll(t => t.status));
		// A new login shows that the server kept the agreement check and the one tutorial
		// completed.
		Succeeds("ServerLogin", user.LoginId, "0");
		Assert.False(ServerInterface.LoginState.m_agreementFlg);
		Assert.Single(Get<List<ServerTutorialData>>(ServerInterface.TutorialState, "m_tutorials").FindAll(t => t.isComplete));
	}

	[Fact]
	public void AnAccountMovesWithItsCodeAndPasswordOnly()
	{
		GameServer.User owner = Login();
		Succeeds("ServerSetTransferPassword", "secret");
		string code = (string)Succeeds("ServerGetTransferData")[0];
		// Login makes a second account, which then tries to take over the first with its code.
		Login();

		// The wrong password fails with FailedTakeoverAccount; the right one returns the first
		// account's login id.
		Assert.Equal(ServerInterface.StatusCode.FailedTakeoverAccount, Fails("ServerAccountTransfer", code, "guess"));
		Assert.Equal(owner.LoginId, Succeeds("ServerAccountTransfer", code, "secret")[0]);
		Assert.Equal(owner.TransferCode, code);
	}

	[Fact]
	public void UnlockedCharactersAndTheItemsLeftReachTheClient()
	{
		GameServer.User user = Login();

		Succeeds("ServerUnlockCharacter", (int)CharacterManager.Type.Tails, 0);
		Succeeds("ServerUnlockCharacter", (int)CharacterManager.Type.Amy, 1);
		List<ServerGameItemData> items = (List<ServerGameItemData>)Succeeds("ServerGetGameItemList")[0];

		Assert.Equal(ServerCharacterState.CharacterStatus.Unlocked, ServerInterface.PlayerState.CharacterState(CharacterManager.Type.Tails).Status);
		Assert.Equal(ServerCharacterState.CharacterStatus.Unlocked, ServerInterface.PlayerState.CharacterState(CharacterManager.Type.Amy).Status);
		// The ring entry in the item list matches the server's ring count after both unlocks.
		Assert.Equal(user.Count(GameServer.World.Rings), items.Find(i => i.m_itemId == Constants.MakeId(Constants.ID_TYPE_RING, 0)).m_num);
	}

	[Fact]
	public void LastWeeksRankingWaitsAtLoginUntilFetched()
	{
		GameServer.User user = Login();
		// An ended event where another player has 300 points and this user 200, so the user ranks
		// second.
		GameServer.GameEvent last = new GameServer.GameEvent { Id = 9, Start = 0, End = 100 };
		last.Points.Add("other", 300);
		last.Points.Add(user.UserId, 200);
		m_world.Events.Add(last);
		Succeeds("ServerLogin", user.LoginId, "0");
		// A login after the event is added flags the ranking as waiting.
		Assert.True(ServerInterface.SettingState.CheckBeforeRank());

		// The first two reply arguments are rank 2 and score 200; once they are fetched, the next
		// login no longer flags the ranking.
		Assert.Equal(new object[] { 2, 200 }, Succeeds("ServerGetLastWeekRanking")[0..2]);

		Assert.Equal(2, ServerInterface.SettingState.m_beforeRank);
		Assert.Equal(200, ServerInterface.SettingState.m_beforeScore);
		Succeeds("ServerLogin", user.LoginId, "0");
		Assert.False(ServerInterface.SettingState.CheckBeforeRank());
	}

	[Fact]
	public void ADebugMessageReachesTheMessageBoxOfItsAddressee()
	{
		GameServer.User sender = Login();
		GameServer.User user = Login();
		NetDebugAddPnoteMessage net = new NetDebugAddPnoteMessage(sender.UserId, user.UserId + " 999999", "Hello");
		net.Request();
		Until(() => !net.IsExecuting());

		// The list reply has the player messages first and the operator messages second; the
		// operator entry carries a present of 5.
		object[] lists = Succeeds("ServerGetMessageList");

		Assert.True(net.IsSucceeded());
		Assert.Single((List<ServerMessageEntry>)lists[0]);
		ServerOperatorMessageEntry operatorMessage = Assert.Single((List<ServerOperatorMessageEntry>)lists[1]);
		Assert.Equal(5, operatorMessage.m_presentState.m_num);
		Assert.Equal(1, ((ServerPlayerState)Succeeds("ServerRetrievePlayerState")[0]).m_numUnreadMessages);
	}

	[Fact]
	public void APaidProductsReceiptRaisesThePlayersRedStarRingsByItsCount()
	{
		Login();
		// The debug purchase menu is opened at game start and asked for its products, and the
		// fourth product is bought.
		DebugPurchase debug = Add<DebugPurchase>();
		Frames(1);
		debug.OpenMenuInGameStart();
		EngineRuntime.QueueClick("RequestProduct");
		Frames(2);
		string product = Get<List<string>>(debug, "mProductList")[3];
		int before = RedStarRings();

		XeLib.Purchase.CompletePaymentForTest(product);
		// The wait ends once no receipt is left unsent, that is, once the receipt has gone to the
		// server.
		Until(() => XeLib.Purchase.GetUnsentReceiptCount() == 0);

		// The red star rings rise by the count the server world maps to this product.
		Assert.Equal(before + m_world.ProductRedStarRings[product], RedStarRings());
	}

	int RedStarRings()
	{
		return ((List<ServerGameItemData>)Succeeds("ServerGetGameItemList")[0]).Find(i => i.m_itemId == Constants.MakeId(Constants.ID_TYPE_RED_STAR_RING, 0)).m_num;
	}
}
