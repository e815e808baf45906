// Game-server stand-in: answers the game's requests over HTTP (HttpListener), from the request
// and the World it holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Listens on a prefix (by default http://localhost:80/sdl/, the client's
	/// Env.ActionServerType.PC) and answers each POST to prefix + action. The request is JSON
	/// {sessionId, seqNum, version, param}; the reply is JSON {statusCode, serverTime, updateListVersion, param}.
	/// Under maintenance (World.MaintenanceMessage set) every action gets Maintenance, with the
	/// message in its param; while World.ResetStatus is set, every action gets that status. A
	/// client older than World.LowestVersion gets NeededVersionUpdate, a login from a client newer
	/// than World.Version VersionForApplication. Every action but the logins and the debug one
	/// needs the session of the last login (a session a newer login ended gets MultipleLogin, any
	/// other NeededLogin), with a sequence number not seen before in that session (requests sent
	/// together may arrive in any order).
	/// </summary>
	public class Server : IDisposable
	{
		public const string DefaultPrefix = "http://localhost:80/sdl/";

		private static readonly Dictionary<string, Func<World, User, JsonData, object>> s_actions = new Dictionary<string, Func<World, User, JsonData, object>>
		{
			{ "Login/login", LoginActions.Login },
			{ "Login/reLogin", LoginActions.ReLogin },
			{ "Login/chkAgreementNotice", LoginActions.ChkAgreementNotice },
			{ "Transfer/setPassword", LoginActions.SetTransferPassword },
			{ "Transfer/getData", LoginActions.GetTransferData },
			{ "Transfer/transfer", LoginActions.Transfer },
			{ "Player/getPlayerState", PlayerActions.GetPlayerState },
			{ "Player/setNickname", PlayerActions.SetNickname },
			{ "Player/setBirthday", PlayerActions.SetBirthday },
			{ "Player/setTitle", PlayerActions.SetTitle },
			{ "Player/getTitleList", PlayerActions.GetTitleList },
			{ "Player/getGameItemList", PlayerActions.GetGameItemList },
			{ "Player/unlockCharacter", PlayerActions.UnlockCharacter },
			{ "Player/setTutorialComplete", PlayerActions.SetTutorialComplete },
			{ "Store/purchase", PlayerActions.Purchase },
			{ "Notice/getInfo", MessageActions.GetNoticeInfo },
			{ "Message/getList", MessageActions.GetMessageList },
			{ "Debug/addPMessage", MessageActions.AddPMessage },
			{ "Mission/getMapData", MissionActions.GetMapData },
			{ "Mission/start", MissionActions.Start },
			{ "Mission/postResult", MissionActions.PostResult },
			{ "Event/start", EventActions.Start },
			{ "Event/postResult", EventActions.PostResult },
			{ "Event/getLeaderboardEntries", EventActions.GetLeaderboardEntries },
			{ "Event/getLastWeekRanking", EventActions.GetLastWeekRanking },
			{ "Multi/chkHirobaEnd", MultiActions.ChkHirobaEnd },
			{ "Multi/getHirobaData", MultiActions.GetHirobaData },
			{ "Multi/start", MultiActions.Start },
			{ "Multi/postResult", MultiActions.PostResult },
		};

		private static readonly JsonSerializerOptions s_usersJson = new JsonSerializerOptions { IncludeFields = true };

		private HttpListener m_listener = new HttpListener();
		private string m_path;

		public Server(World world)
		{
			World = world;
		}

		/// <summary>
		/// The state the actions answer from; replacing it starts afresh.
		/// </summary>
		public World World { get; set; }

		/// <summary>
		/// The file the World's users are kept in between starts: read on Start when it exists,
		/// written after each request. Null keeps them in memory only.
		/// </summary>
		public string UsersFile { get; set; }

		public void Start(string prefix = DefaultPrefix)
		{
			if (File.Exists(UsersFile))
			{
				World.Users = JsonSerializer.Deserialize<List<User>>(File.ReadAllText(UsersFile), s_usersJson);
			}
			m_path = new Uri(prefix).AbsolutePath;
			m_listener.Prefixes.Add(prefix);
			m_listener.Start();
			Task.Run(Listen);
		}

		public void Dispose()
		{
			m_listener.Close();
		}

		private async Task Listen()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await m_listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				string body;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				{
					body = reader.ReadToEnd();
				}
				byte[] reply = Encoding.UTF8.GetBytes(Answer(context.Request.Url.AbsolutePath.Substring(m_path.Length), body));
				context.Response.ContentType = "application/json";
				context.Response.ContentLength64 = reply.Length;
				context.Response.OutputStream.Write(reply, 0, reply.Length);
				context.Response.Close();
			}
		}

		/// <summary>
		/// The reply to one request, as JSON text; a request the action cannot read gets
		/// OtherError.
		/// </summary>
		private string Answer(string action, string body)
		{
			Status status = Status.Ok;
			object param = new { };
			lock (m_listener)
			{
				try
				{
					JsonData request = JsonMapper.ToObject(body);
					if (World.MaintenanceMessage != null)
					{
						param = new { message = World.MaintenanceMessage };
						throw new Refused(Status.Maintenance, "under maintenance");
					}
					if (World.ResetStatus != null)
					{
						throw new Refused(World.ResetStatus.Value, "the world's reset status");
					}
					Func<World, User, JsonData, object> handler;
					if (!s_actions.TryGetValue(action, out handler))
					{
						throw new Refused(Status.OtherError, "no action " + action);
					}
					User user = null;
					Version version = new Version((string)request["version"]);
					if (version < new Version(World.LowestVersion))
					{
						throw new Refused(Status.NeededVersionUpdate, "client " + version + " is older than " + World.LowestVersion);
					}
					if (action == "Login/login" || action == "Login/reLogin")
					{
						if (version > new Version(World.Version))
						{
							throw new Refused(Status.VersionForApplication, "client " + (string)request["version"] + " is newer than " + World.Version);
						}
					}
					else if (action != "Debug/addPMessage")
					{
						string sessionId = (string)request["sessionId"];
						user = World.FindBySession(sessionId);
						if (user == null)
						{
							if (World.FindByEndedSession(sessionId) != null)
							{
								throw new Refused(Status.MultipleLogin, "session ended by a newer login");
							}
							throw new Refused(Status.NeededLogin, "no session " + sessionId);
						}
						long seqNum = (long)request["seqNum"];
						if (!user.SeqNums.Add(seqNum))
						{
							throw new Refused(Status.OtherError, "a sequence number already seen");
						}
					}
					param = handler(World, user, request["param"]);
				}
				catch (Refused refused)
				{
					status = refused.Status;
					Console.Error.WriteLine("GameServer: " + action + " refused: " + refused.Message);
				}
				catch (Exception e)
				{
					status = Status.OtherError;
					Console.Error.WriteLine("GameServer: " + action + " failed: " + e.Message);
				}
				if (UsersFile != null)
				{
					File.WriteAllText(UsersFile, JsonSerializer.Serialize(World.Users, s_usersJson));
				}
			}
			return JsonMapper.ToJson(new Dictionary<string, object> { { "statusCode", (int)status }, { "serverTime", World.Now() }, { "updateListVersion", World.UpdateListVersion }, { "param", param } });
		}
	}
}
