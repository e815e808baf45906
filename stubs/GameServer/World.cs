// Game-server stand-in: the in-memory state every action reads and changes.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// The server's state: the players, and the game's content (maps and missions, events, rooms,
	/// notices, operator messages, campaigns, titles, tutorials, prices). A new world holds a small
	/// content whose periods start a day before it was made; fields are public so a test can set
	/// its own.
	/// </summary>
	public class World
	{
		public const int Rings = 910000;
		public const int RedStarRings = 900000;
		public const int CharacterIdType = 30;

		/// <summary>
		/// The client version this server serves; a newer client belongs on the application
		/// server.
		/// </summary>
		public string Version = "1.0.5";
		/// <summary>
		/// The oldest client version this server accepts; an older client must update.
		/// </summary>
		public string LowestVersion = "1.0.0";
		/// <summary>
		/// The version of the client data's update list on the file server, sent with every reply.
		/// </summary>
		public int UpdateListVersion = 1;

		/// <summary>
		/// While set, the server is under maintenance and every action answers with this message.
		/// </summary>
		public string MaintenanceMessage;
		/// <summary>
		/// While set (WaitingReset, RequestReset or ServiceStop), every action answers with this
		/// status.
		/// </summary>
		public Status? ResetStatus;
		public int RefundStatus;
		public int ServiceStatus;
		public long EnergyRefreshTime = 600;
		public Item InviteBaseIncentive = new Item(RedStarRings, 5);

		public int CharacterCount = 8;
		/// <summary>
		/// The skills every character has: the shared ones of the game's skill table, whose ids
		/// count from 1.
		/// </summary>
		public int[] SkillIds = { 1, 2, 3, 4 };
		public int CharacterRingPrice = 3000;
		public int CharacterRedStarRingPrice = 30;
		/// <summary>
		/// The red star rings of each store product, by the product ids of the game's purchase
		/// menu (DebugPurchase).
		/// </summary>
		public Dictionary<string, int> ProductRedStarRings = new Dictionary<string, int>
		{
			{ "jp.co.belletra.test.sdl.00", 5 },
			{ "jp.co.belletra.test.sdl.01", 10 },
			{ "jp.co.belletra.test.sdl.02", 25 },
			{ "jp.co.belletra.test.sdl.03", 50 },
			{ "jp.co.belletra.test.sdl.04", 100 },
			{ "jp.co.belletra.test.sdl.05", 200 },
		};
		public List<Item> NewUserItems = new List<Item> { new Item(Rings, 5000), new Item(RedStarRings, 50) };
		public List<Item> WelcomePresents = new List<Item> { new Item(Rings, 1000) };
		public List<int> TitleIds = new List<int> { 1, 2, 3, 4, 5 };
		public List<int> TutorialIds = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 };

		public List<User> Users = new List<User>();
		public List<MissionMap> Maps = new List<MissionMap>();
		public List<GameEvent> Events = new List<GameEvent>();
		public List<Room> Rooms = new List<Room>();
		public List<Notice> Notices = new List<Notice>();
		public List<OperatorMessage> OperatorMessages = new List<OperatorMessage>();
		public List<Campaign> Campaigns = new List<Campaign>();

		private Random m_random = new Random();

		/// <summary>
		/// The road chips of a map, 3 x 3 row by row: road pattern ids (type 51) laying one route.
		/// </summary>
		private static readonly int[] RoadLayout = { 510000, 510003, 510005, 510005, 510005, 510005, 510005, 510001, 510000 };

		public World()
		{
			long now = Now();
			const long Day = 24 * 60 * 60;
			for (int mapId = 1; mapId <= 3; mapId++)
			{
				MissionMap map = new MissionMap();
				map.Id = mapId;
				for (int i = 0; i < 3; i++)
				{
					Mission mission = new Mission();
					mission.Id = (mapId - 1) * 3 + i + 1;
					mission.Incentives.Add(1, new Item(Rings, 100));
					mission.Incentives.Add(2, new Item(Rings, 200));
					mission.Incentives.Add(3, new Item(RedStarRings, 1));
					map.Missions.Add(mission);
				}
				map.Layout = (int[])RoadLayout.Clone();
				map.Missions[2].ReleaseCharacter = mapId;
				for (int i = 0; i < 9; i++)
				{
					map.Land[i] = mapId;
				}
				Maps.Add(map);
			}
			GameEvent gameEvent = new GameEvent { Id = 1, Type = 1, Start = now - Day, End = now + 7 * Day };
			gameEvent.TitleRewards.Add(1000, 2);
			gameEvent.TitleRewards.Add(5000, 3);
			Events.Add(gameEvent);
			Rooms.Add(new Room { HirobaId = 1, NoahPartyId = 1, Name = "Room 1", RuleId = 19, NumMaxJoin = 10, End = now + Day, Incentive = new Item(Rings, 500), RankingIncentive = new Item(RedStarRings, 10) });
			Notices.Add(new Notice { Id = 1, Priority = 2, Message = "Welcome to the stand-in server.", Start = now - Day, End = now + 30 * Day, DispType = 0 });
			Notices.Add(new Notice { Id = 2, Priority = 1, Message = "Today's notice.", Start = now - Day, End = now + 30 * Day, DispType = 1 });
			OperatorMessages.Add(new OperatorMessage { Id = 1, Title = "Welcome", Content = "A present to start with.", ExpireTime = now + 30 * Day, Present = new Item(RedStarRings, 5) });
			Campaigns.Add(new Campaign { Type = 0, Id = 0, Content = 1.5, Begin = now - Day, End = now + 7 * Day });
		}

		/// <summary>
		/// The server's time: Unix seconds.
		/// </summary>
		public static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>
		/// A text parameter; a missing or null one reads as empty.
		/// </summary>
		public static string Text(JsonData param, string key)
		{
			return (param.ContainsKey(key) && param[key] != null) ? (string)param[key] : string.Empty;
		}

		public static object ItemJson(Item item)
		{
			return (item == null) ? null : new { itemId = item.ItemId, num = item.Num };
		}

		/// <summary>
		/// A new player with a new login id, user id and transfer code, the first mission open,
		/// the first character and title, the starting items and the welcome presents.
		/// </summary>
		public User NewUser(string noahId)
		{
			User user = new User();
			do
			{
				user.LoginId = "4" + m_random.NextInt64(100000000000000L, 999999999999999L);
			}
			while (Users.Exists(u => u.LoginId == user.LoginId));
			user.UserId = (100001 + Users.Count).ToString();
			user.TransferCode = m_random.Next(10000000, 99999999).ToString();
			user.NoahId = noahId;
			user.Unlocked = new bool[CharacterCount];
			user.Unlocked[0] = true;
			user.Titles.Add(TitleIds[0]);
			user.TitleId = TitleIds[0];
			foreach (Item item in NewUserItems)
			{
				user.Add(item.ItemId, item.Num);
			}
			user.Presents.AddRange(WelcomePresents);
			user.MissionProgress(Maps[0].Missions[0].Id).Status = 2;
			Users.Add(user);
			return user;
		}

		public User FindBySession(string sessionId)
		{
			return string.IsNullOrEmpty(sessionId) ? null : Users.Find(u => u.SessionId == sessionId);
		}

		/// <summary>
		/// The user whose session a newer login ended, or null.
		/// </summary>
		public User FindByEndedSession(string sessionId)
		{
			return Users.Find(u => u.EndedSessions.Contains(sessionId));
		}

		public User FindByUserId(string userId)
		{
			return Users.Find(u => u.UserId == userId);
		}

		/// <summary>
		/// The event whose period holds now, or null.
		/// </summary>
		public GameEvent RunningEvent()
		{
			long now = Now();
			return Events.Find(e => e.Start <= now && now < e.End);
		}

		/// <summary>
		/// The event that ended last, or null.
		/// </summary>
		public GameEvent LastEndedEvent()
		{
			long now = Now();
			return Events.Where(e => e.End <= now).OrderByDescending(e => e.End).FirstOrDefault();
		}

		/// <summary>
		/// The map holding a mission, or null.
		/// </summary>
		public MissionMap MapOf(int missionId)
		{
			return Maps.Find(m => m.Missions.Exists(mission => mission.Id == missionId));
		}

		/// <summary>
		/// The index of a character id (Constants.MakeId(30, index)) the user has unlocked;
		/// refuses any other id.
		/// </summary>
		public int UnlockedCharacter(User user, int characterId)
		{
			int index = characterId % 10000;
			if (characterId / 10000 != CharacterIdType || index >= CharacterCount || !user.Unlocked[index])
			{
				throw new Refused(Status.OtherError, "character " + characterId + " is not unlocked");
			}
			return index;
		}

		public object PlayerState(User user)
		{
			List<object> characters = new List<object>();
			for (int i = 0; i < CharacterCount; i++)
			{
				characters.Add(new
				{
					status = user.Unlocked[i] ? 1 : 0,
					skills = SkillIds.Select(id => new { skillId = id, level = 0 }).ToList(),
				});
			}
			return new
			{
				missionMapId = user.MissionMapId,
				prevMissionMapId = user.PrevMissionMapId,
				prevMissionId = user.PrevMissionId,
				selectCharacterId = CharacterIdType * 10000 + user.SelectCharacter,
				titleId = user.TitleId,
				numUnreadMessages = user.Messages.Count,
				characters = characters,
			};
		}
	}
}
