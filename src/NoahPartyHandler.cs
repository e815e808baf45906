/*
 * Bridges the NoahParty plugin into the game as a singleton component that persists across scenes.
 * It sets up the plugin and signs in on start and again on every resume. Its public On methods
 * take string codes or JSON, decode JSON into Hashtables and forward the results to the delegates
 * stored on NoahParty.Instance. A sign-in result of "0" sets a flag, and until then SetGUID and
 * SetGameUserName do nothing and RetrieveNoticeCount answers with an empty table. Failed sign-ins
 * are retried a bounded number of times, and a popup opened through ShowNoahPartyView is closed by
 * the next resume.
 */
using UnityEngine;
using System.Collections;
using NoahUnity;

public class NoahPartyHandler : MonoBehaviour
{
		/// <summary>
		/// Maximum number of retries after failed sign-ins; with 3, failures one through three each
		/// trigger a new Signin and the fourth does not.
		/// </summary>
		private const int RETRY_COUNT = 3;
		/// <summary>
		/// Failures counted since Start; it is reset only in Start, not on resume, so retries used
		/// before a pause stay used.
		/// </summary>
		private int m_retryCount = 0;
		/// <summary>
		/// Set when a sign-in reports "0"; nothing in this class clears it, and SetGUID,
		/// SetGameUserName and RetrieveNoticeCount check it.
		/// </summary>
		private bool m_isSigninSuccess = false;
		/// <summary>
		/// True from ShowNoahPartyView until the next resume, where it causes OnClose to fire the
		/// close callback.
		/// </summary>
		private bool m_isOpenPopup = false;
		
		/// <summary>
		/// These three values are passed to NoahParty.Setup on start and on each resume.
		/// </summary>
		private string clientID = "YOUR_CLIENT_ID";
		private string clientSecret = "YOUR_CLIENT_SECRET";
		private string gameID = "YOUR_GAME_ID";
		
		/// <summary>
		/// Null until an instance has run Awake, so code reading Instance earlier gets null.
		/// </summary>
		private static NoahPartyHandler s_instance = null;
		public static NoahPartyHandler Instance {
				get {
						return s_instance;
				}
		}
		
		public string ClientID { get { return this.clientID; } }

		public string ClientSecret { get { return this.clientSecret; } }

		public string GameID { get { return this.gameID; } }
		
		//============================================================================================================
		/// @{
		private void Awake ()
		{
				// Each Awake overwrites the shared reference, so if several instances exist the
				// last one to wake is the one returned.
				NoahPartyHandler.s_instance = this;
				// Keeps the handler, with its sign-in flag and retry count, alive across scene
				// changes.
				DontDestroyOnLoad (this.gameObject);
		}
	
		private void Start ()
		{
				// Setup runs before debug mode and sign-in so the plugin has its credentials
				// first.
				m_retryCount = 0;
				Setup ();
				
				NoahUnity.NoahParty.Instance.SetDebugMode (Belletra.Env.IsNoahDebugMode);
				// ログインを行う
				NoahUnity.NoahParty.Instance.Signin (null);
		}
	
		private void OnApplicationPause (bool paused)
		{
				// Only a resume (paused false) repeats setup and sign-in; pausing itself does
				// nothing here.
				if (paused == false) {
						Setup ();
						// ログインを行う
						NoahUnity.NoahParty.Instance.Signin (null);
						
						// A popup left open before the pause is treated as closed: the close
						// callback fires and the flag is cleared.
						if (m_isOpenPopup) {
								OnClose (null);
								m_isOpenPopup = false;
						}
				}
		}
		/// @}
		//============================================================================================================

		public void Setup ()
		{
				NoahUnity.NoahParty.Instance.Setup (this.clientID, this.clientSecret, this.gameID);
		}

		public void OnSignin (string code)
		{
				// Only the exact string "0" is success; any other code, null included, counts as a
				// failure.
				if (code == "0") {
						m_isSigninSuccess = true;
				} else {
						++this.m_retryCount;
        
						// Example: the first failure makes the count 1 and retries, the fourth
						// makes it 4 and stops retrying, but its code is still passed on below.
						if (this.m_retryCount <= RETRY_COUNT) {                       
								//サインイン失敗のため、サインインをリトライ  
								NoahUnity.NoahParty.Instance.Signin (null);
						}
				}

				// The caller's sign-in callback sees every result, including failures that are
				// being retried.
				if (NoahUnity.NoahParty.Instance.signinCallback != null) {
						NoahUnity.NoahParty.Instance.signinCallback (code);
				}
		}

		public void OnRetrieve (string json)
		{
				if (NoahUnity.NoahParty.Instance.retrieveCallback != null) {
						// Decoding happens only when a callback is registered; a decoded value
						// that is not a Hashtable reaches the callback as null.
						Hashtable obj = NewJSON.JsonDecode (json) as Hashtable;
						NoahUnity.NoahParty.Instance.retrieveCallback (obj);
				}
		}
		
		public void OnRetrieveNoticeCount (string json)
		{
				if (NoahUnity.NoahParty.Instance.retrieveNoticeCountCallback != null) {
						Hashtable obj = NewJSON.JsonDecode (json) as Hashtable;
						NoahUnity.NoahParty.Instance.retrieveNoticeCountCallback (obj);
				}
		}
  
		public void OnAgree (string code)
		{
				if (NoahUnity.NoahParty.Instance.agreeCallback != null) {
						NoahUnity.NoahParty.Instance.agreeCallback (code);
				}
		}

		public void OnNickname (string code)
		{
				if (NoahUnity.NoahParty.Instance.nicknameCallback != null) {
						NoahUnity.NoahParty.Instance.nicknameCallback (code);
				}
		}

		public void OnOpenURL (string code)
		{
				if (NoahUnity.NoahParty.Instance.openURLCallback != null) {
						NoahUnity.NoahParty.Instance.openURLCallback (code);
				}
		}

		public void OnPlay (string json)
		{
				if (NoahUnity.NoahParty.Instance.playCallback != null) {
						Hashtable obj = NewJSON.JsonDecode (json) as Hashtable;
						NoahUnity.NoahParty.Instance.playCallback (obj);
				}
		}
  
		/// <summary>
		/// The argument is ignored; OnApplicationPause calls this with null.
		/// </summary>
		public void OnClose (string arg)
		{
				if (NoahUnity.NoahParty.Instance.closeCallback != null) {
						NoahUnity.NoahParty.Instance.closeCallback ();
				}
		}
		
		public void SetGUID (string userId)
		{
				// Before a successful sign-in the GUID is dropped, not queued for later.
				if (this.m_isSigninSuccess) {
						NoahUnity.NoahParty.Instance.SetGUID (userId);
				}
		}
		
		public void SetGameUserName (string userName)
		{
				if (this.m_isSigninSuccess) {
						NoahUnity.NoahParty.Instance.SetGameUserName (userName);
				}
		}

		public void RetrieveNoticeCount (NoahPartyPlugin.RetrieveNoticeCountCallback callback)
		{
				// Before sign-in the callback runs at once with an empty table, so the caller gets
				// an answer without waiting on the plugin.
				if (this.m_isSigninSuccess) {
						NoahUnity.NoahParty.Instance.RetrieveNoticeCount (callback);
				} else {
						callback (new Hashtable ());
				}
		}

		public void ShowNoahPartyView (NoahPartyPlugin.PlayCallback playCallback)
		{
				// The play callback is stored on the plugin before the view opens, replacing any
				// earlier one; OnPlay later hands it the decoded JSON.
				NoahUnity.NoahParty.Instance.playCallback = playCallback;
				m_isOpenPopup = true;
				NoahUnity.NoahParty.Instance.ShowNoahPartyView (NoahPartyPlugin.NoahPartyDisplayOption.LUCKY_DRAW, null);
		}
}
