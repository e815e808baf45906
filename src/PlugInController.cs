/*
 * Unity component that ties the SocialPlatform facade to the app lifecycle, initializing it with
 * this component as coroutine owner on Start and finalizing it on quit.
 */
using UnityEngine;

public class PlugInController : MonoBehaviour
{
		//============================================================================================================
		/// @{
		void Start ()
		{
				SocialPlatform.Init (this);
		}

		void OnApplicationQuit ()
		{
				SocialPlatform.Final ();
		}
		private const string OBFUSCATED_STATE = "OBF_ON";

		public static bool IsObfuscated {
				get {
						bool on = OBFUSCATED_STATE.Contains ("_ON");
						return on;
				}
		}
		/// @}
		//============================================================================================================
}
