using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using Belletra;
using Xunit;

/// <summary>
/// Base of the server tests: the game-server stand-in runs in this process on localhost:80 (Env's
/// PC address), started by the first test once no other test run holds the port, and closed when
/// the process exits. Each test gets a new World, the boot scene's ServerInterface, Noah handlers
/// and social platform, and records the replies of the request events.
/// </summary>
public abstract class ServerTests : SceneTest
{
	private static GameServer.Server s_server;

	protected readonly GameServer.World m_world = new GameServer.World();
	protected readonly ServerInterface m_interface;
	protected readonly Replies m_replies = new Replies();

	protected ServerTests()
	{
		if (s_server == null)
		{
			StartServer();
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => s_server.Dispose();
		}
		s_server.World = m_world;
		Env.actionServerType = Env.ActionServerType.PC;
		Env.serverVersion = m_world.Version;
		ClearStatics(typeof(SocialPlatform));
		ClearStatics(typeof(CommunicationErrorWatcher));
		Add<NoahHandler>();
		Add<NoahPartyHandler>();
		m_interface = Add<ServerInterface>();
		SocialPlatform.Init(m_interface);
		foreach (System.Reflection.MethodInfo method in typeof(Replies).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
		{
			if (method.Name.StartsWith("Event_"))
			{
				EventDispatch.RegisterInterest(method.Name.Substring(6), m_replies);
			}
		}
	}

	/// <summary>
	/// Starts the server, waiting while another test run holds the port.
	/// </summary>
	protected void StartServer()
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (true)
		{
			s_server = new GameServer.Server(m_world);
			try
			{
				s_server.Start();
				return;
			}
			catch (System.Net.HttpListenerException) when (watch.Elapsed.TotalMinutes < 5)
			{
				s_server.Dispose();
				Thread.Sleep(200);
			}
		}
	}

	protected static void StopServer()
	{
		s_server.Dispose();
	}

	/// <summary>
	/// Runs frames (with real time for the replies to come) until the condition holds. Each
	/// frame waits 10 ms, so a request's 30 s of frame time outlasts a slow reply on a busy
	/// machine.
	/// </summary>
	protected static void Until(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(watch.ElapsedMilliseconds < 20000, "no answer in time");
			Frames(1);
			Thread.Sleep(10);
		}
	}

	/// <summary>
	/// Raises a request event and waits for its _Succeeded or _Failed; returns the replies' name.
	/// </summary>
	protected string Send(string request, params object[] args)
	{
		m_replies.Clear();
		EventDispatch.GenerateEvent(request, args);
		Until(() => m_replies.Has(request + "_Succeeded") || m_replies.Has(request + "_Failed"));
		return m_replies.Has(request + "_Succeeded") ? request + "_Succeeded" : request + "_Failed";
	}

	/// <summary>
	/// Sends a request that must succeed, and returns its success arguments.
	/// </summary>
	protected object[] Succeeds(string request, params object[] args)
	{
		Assert.Equal(request + "_Succeeded", Send(request, args));
		return m_replies.Args(request + "_Succeeded");
	}

	/// <summary>
	/// Sends a request that must fail, and returns its status.
	/// </summary>
	protected ServerInterface.StatusCode Fails(string request, params object[] args)
	{
		Assert.Equal(request + "_Failed", Send(request, args));
		return (ServerInterface.StatusCode)m_replies.Args(request + "_Failed")[0];
	}

	/// <summary>
	/// Logs a new player in (an empty login id makes the account) and returns it on the server.
	/// </summary>
	protected GameServer.User Login()
	{
		Succeeds("ServerLogin", string.Empty, "0");
		return m_world.Users.Find(u => u.LoginId == ServerInterface.LoginState.m_loginId);
	}

	/// <summary>
	/// The replies of every request event: their arguments by event name.
	/// </summary>
	protected class Replies
	{
		private Dictionary<string, object[]> m_args = new Dictionary<string, object[]>();

		public void Clear() => m_args.Clear();
		public bool Has(string name) => m_args.ContainsKey(name);
		public object[] Args(string name) => m_args[name];

		private void Hit(object a = null, object b = null, object c = null, object d = null, object e = null, [CallerMemberName] string name = null) => m_args[name.Substring(6)] = new[] { a, b, c, d, e };

		void Event_ServerLogin_Succeeded() => Hit();
		void Event_ServerReLogin_Succeeded() => Hit();
		void Event_ServerRetrievePlayerState_Succeeded(object a) => Hit(a);
		void Event_ServerSetNickname_Succeeded() => Hit();
		void Event_ServerSetBirth_Succeeded() => Hit();
		void Event_ServerSetTitle_Succeeded() => Hit();
		void Event_ServerGetTitleList_Succeeded(object a) => Hit(a);
		void Event_ServerGetGameItemList_Succeeded(object a) => Hit(a);
		void Event_ServerUnlockCharacter_Succeeded(object a) => Hit(a);
		void Event_ServerSetTutorialComplete_Succeeded() => Hit();
		void Event_ServerChkAgreementNotice_Succeeded() => Hit();
		void Event_ServerSetTransferPassword_Succeeded() => Hit();
		void Event_ServerGetTransferData_Succeeded(object a) => Hit(a);
		void Event_ServerAccountTransfer_Succeeded(object a) => Hit(a);
		void Event_ServerGetNoticeInfo_Succeeded() => Hit();
		void Event_ServerGetMessageList_Succeeded(object a, object b) => Hit(a, b);
		void Event_ServerGetMapData_Succeeded(object a) => Hit(a);
		void Event_ServerMissionStart_Succeeded(object a) => Hit(a);
		void Event_ServerMissionPostResult_Succeeded(object a, object b, object c, object d, object e) => Hit(a, b, c, d, e);
		void Event_ServerEventStart_Succeeded(object a) => Hit(a);
		void Event_ServerEventPostResult_Succeeded(object a, object b) => Hit(a, b);
		void Event_ServerGetLeaderboardEntries_Succeeded(object a, object b) => Hit(a, b);
		void Event_ServerGetLastWeekRanking_Succeeded(object a, object b) => Hit(a, b);
		void Event_ServerChkHirobaEnd_Succeeded(object a) => Hit(a);
		void Event_ServerGetHirobaData_Succeeded(object a) => Hit(a);
		void Event_ServerMultiStart_Succeeded() => Hit();
		void Event_ServerPostMultiResults_Succeeded(object a, object b, object c) => Hit(a, b, c);

		void Event_ServerLogin_Failed(object a) => Hit(a);
		void Event_ServerReLogin_Failed(object a) => Hit(a);
		void Event_ServerRetrievePlayerState_Failed(object a) => Hit(a);
		void Event_ServerSetNickname_Failed(object a) => Hit(a);
		void Event_ServerSetBirth_Failed(object a) => Hit(a);
		void Event_ServerSetTitle_Failed(object a) => Hit(a);
		void Event_ServerUnlockCharacter_Failed(object a) => Hit(a);
		void Event_ServerSetTutorialComplete_Failed(object a) => Hit(a);
		void Event_ServerAccountTransfer_Failed(object a) => Hit(a);
		void Event_ServerGetNoticeInfo_Failed(object a) => Hit(a);
		void Event_ServerGetMapData_Failed(object a) => Hit(a);
		void Event_ServerMissionStart_Failed(object a) => Hit(a);
		void Event_ServerMissionPostResult_Failed(object a) => Hit(a);
		void Event_ServerEventPostResult_Failed(object a) => Hit(a);
		void Event_ServerGetHirobaData_Failed(object a) => Hit(a);
		void Event_ServerPostMultiResults_Failed(object a) => Hit(a);
	}
}
