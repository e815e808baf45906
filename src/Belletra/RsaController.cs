using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// Sets up the game's RSA at boot: CipherRsa gets the public key from Resources/Sdl/pub, so
	/// text can be encrypted from the start.
	/// </summary>
	public class RsaController
	{
		private const string PUBLIC_KEY_PATH = "Sdl/pub";

		private static RsaController s_instance = null;

		private RsaController()
		{
			TextAsset publicKey = Resources.Load(PUBLIC_KEY_PATH) as TextAsset;
			if (publicKey != null)
			{
				CipherRsa.InitializePublicKey(publicKey.bytes);
			}
			else
			{
				Debug.LogWarning("RsaController: no public key at Resources/" + PUBLIC_KEY_PATH);
			}
		}

		/// <summary>
		/// Makes the one RsaController, loading the public key, unless it exists already.
		/// </summary>
		public static void Create()
		{
			if (s_instance == null)
			{
				s_instance = new RsaController();
			}
		}
	}
}
