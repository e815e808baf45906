// Ad and sign-in SDK stand-in (NoahUnity): the callback types and view options of the sign-in SDK.
using System.Collections;

namespace NoahUnity
{
	/// <summary>
	/// The types NoahParty's callbacks and views use.
	/// </summary>
	public static class NoahPartyPlugin
	{
		/// <summary>
		/// Gets the sign-in result code; "0" is success.
		/// </summary>
		public delegate void SigninCallback(string code);

		/// <summary>
		/// Gets retrieved data.
		/// </summary>
		public delegate void RetrieveCallback(Hashtable data);

		/// <summary>
		/// Gets the notice count, under "count".
		/// </summary>
		public delegate void RetrieveNoticeCountCallback(Hashtable data);

		/// <summary>
		/// Gets the agreement result code.
		/// </summary>
		public delegate void AgreeCallback(string code);

		/// <summary>
		/// Gets the nickname result code.
		/// </summary>
		public delegate void NicknameCallback(string code);

		/// <summary>
		/// Gets the open-URL result code.
		/// </summary>
		public delegate void OpenURLCallback(string code);

		/// <summary>
		/// Gets what the player chose to play in the view.
		/// </summary>
		public delegate void PlayCallback(Hashtable data);

		/// <summary>
		/// Called when the view closes.
		/// </summary>
		public delegate void CloseCallback();

		/// <summary>
		/// Which page the view opens on.
		/// </summary>
		public enum NoahPartyDisplayOption
		{
			LUCKY_DRAW,
			BADGE_GAMES_TAB,
		}
	}
}
