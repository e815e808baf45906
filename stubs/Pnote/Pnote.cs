// Push-notification stand-in: the push service, which is not part of this code. It keeps only what
// it was given (the production flag, the registered ids); nothing is sent.
namespace Belletra
{
	/// <summary>
	/// Push notifications: the production flag and the ids registered for this player.
	/// </summary>
	public static class Pnote
	{
		/// <summary>
		/// True once Initialize has been called.
		/// </summary>
		public static bool IsInitialized { get; private set; }

		/// <summary>
		/// True when notifications go through the production service.
		/// </summary>
		public static bool IsProduction { get; private set; }

		/// <summary>
		/// The registered game user id; null when none is registered.
		/// </summary>
		public static string GameUserId { get; private set; }

		/// <summary>
		/// The registered Noah member id; null when none is registered.
		/// </summary>
		public static string NoahId { get; private set; }

		/// <summary>
		/// Sets up notifications for the production or the development service.
		/// </summary>
		public static void Initialize(bool isProduction)
		{
			IsProduction = isProduction;
			IsInitialized = true;
		}

		/// <summary>
		/// Registers this device for the player's notifications, replacing any earlier registration.
		/// </summary>
		public static void Register(string gameUserId, string noahId)
		{
			GameUserId = gameUserId ?? string.Empty;
			NoahId = noahId ?? string.Empty;
		}

		/// <summary>
		/// Ends the registration.
		/// </summary>
		public static void Unregister()
		{
			GameUserId = null;
			NoahId = null;
		}
	}
}
