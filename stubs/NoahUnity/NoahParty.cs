// Ad and sign-in SDK stand-in (NoahUnity): the sign-in SDK. It has no server and shows no view:
// each call answers through NoahPartyHandler's callbacks from the stand-in's own state.
namespace NoahUnity
{
	/// <summary>
	/// The sign-in SDK: setup, sign-in, notices and its view.
	/// </summary>
	public class NoahParty
	{
		/// <summary>
		/// The version the stand-in reports.
		/// </summary>
		private const string SDK_VERSION = "NoahUnity stand-in 1.0";

		private static NoahParty s_instance = null;

		private bool m_isSetup = false;

		/// <summary>Gets the sign-in code.</summary>
		public NoahPartyPlugin.SigninCallback signinCallback = null;
		/// <summary>Gets retrieved data.</summary>
		public NoahPartyPlugin.RetrieveCallback retrieveCallback = null;
		/// <summary>Gets the notice count.</summary>
		public NoahPartyPlugin.RetrieveNoticeCountCallback retrieveNoticeCountCallback = null;
		/// <summary>Gets the agreement code.</summary>
		public NoahPartyPlugin.AgreeCallback agreeCallback = null;
		/// <summary>Gets the nickname code.</summary>
		public NoahPartyPlugin.NicknameCallback nicknameCallback = null;
		/// <summary>Gets the open-URL code.</summary>
		public NoahPartyPlugin.OpenURLCallback openURLCallback = null;
		/// <summary>Gets what the player chose to play.</summary>
		public NoahPartyPlugin.PlayCallback playCallback = null;
		/// <summary>Called when the view closes.</summary>
		public NoahPartyPlugin.CloseCallback closeCallback = null;

		/// <summary>
		/// The one SDK object.
		/// </summary>
		public static NoahParty Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new NoahParty();
				}
				return s_instance;
			}
		}

		/// <summary>
		/// Takes the game's credentials, as given; the SDK is ready after it.
		/// </summary>
		public void Setup(string clientId, string clientSecret, string gameId)
		{
			m_isSetup = true;
		}

		/// <summary>
		/// The stand-in writes no log, so the mode changes nothing.
		/// </summary>
		public void SetDebugMode(bool isDebug)
		{
		}

		/// <summary>
		/// True after Setup.
		/// </summary>
		public bool IsReady()
		{
			return m_isSetup;
		}

		/// <summary>
		/// The SDK's version.
		/// </summary>
		public string GetSDKVersion()
		{
			return SDK_VERSION;
		}

		/// <summary>
		/// Signs in; answers OnSignin with "0" after Setup and "1" before it.
		/// </summary>
		public void Signin(NoahPartyPlugin.SigninCallback callback)
		{
			signinCallback = callback;
			Answer("OnSignin", m_isSetup ? "0" : "1");
		}

		/// <summary>
		/// Sets the game's user id; nothing answers it.
		/// </summary>
		public void SetGUID(string guid)
		{
		}

		/// <summary>
		/// Sets the player's name; nothing answers it.
		/// </summary>
		public void SetGameUserName(string userName)
		{
		}

		/// <summary>
		/// Answers OnRetrieveNoticeCount with a count of 0: the stand-in holds no notices.
		/// </summary>
		public void RetrieveNoticeCount(NoahPartyPlugin.RetrieveNoticeCountCallback callback)
		{
			retrieveNoticeCountCallback = callback;
			Answer("OnRetrieveNoticeCount", HandlerMessage.Json("count", 0));
		}

		/// <summary>
		/// Asks for the view. None is shown: answers OnClose at once.
		/// </summary>
		public void ShowNoahPartyView(NoahPartyPlugin.NoahPartyDisplayOption option, string parameter)
		{
			Answer("OnClose", string.Empty);
		}

		private void Answer(string method, string arg)
		{
			HandlerMessage.Send(HandlerMessage.NOAH_PARTY_HANDLER, method, arg);
		}
	}
}
