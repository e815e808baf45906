// Running-game stand-in: the ring's animated texture, which is not in these sources. It holds the
// texture the HUD's flying ring shows.
using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// The texture of the spinning ring.
	/// </summary>
	public class RingAnimeTexture : MonoBehaviour
	{
		private static RingAnimeTexture s_instance;

		[SerializeField]
		private Texture m_texture;

		/// <summary>
		/// The ring's texture; null until one wakes.
		/// </summary>
		public static RingAnimeTexture Instance
		{
			get { return s_instance; }
		}

		void Awake()
		{
			s_instance = this;
		}

		public Texture GetTexture()
		{
			return m_texture;
		}
	}
}
