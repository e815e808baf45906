// Push-notification stand-in: the push service, which is not part of this code. It takes the
// calls the game makes; nothing is registered or sent.
namespace Belletra
{
	/// <summary>
	/// Push notifications for this player.
	/// </summary>
	public static class Pnote
	{
		/// <summary>
		/// Sets up notifications for the production or the development service.
		/// </summary>
		public static void Initialize(bool isProduction)
		{
		}

		/// <summary>
		/// Registers this device for the player's notifications, replacing any earlier registration.
		/// </summary>
		public static void Register(string gameUserId, string noahId)
		{
		}

		/// <summary>
		/// Ends the registration.
		/// </summary>
		public static void Unregister()
		{
		}
	}
}
