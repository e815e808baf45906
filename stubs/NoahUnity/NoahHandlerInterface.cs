// Ad and sign-in SDK stand-in (NoahUnity): the callbacks the SDK answers on the game's handler.
namespace NoahUnity
{
	/// <summary>
	/// The answers of Noah, each a JSON object whose "result" is a Noah.ResultState number. The SDK
	/// sends them by name to the object named NoahHandler.
	/// </summary>
	public interface NoahHandlerInterface
	{
		/// <summary>
		/// Answers Connect.
		/// </summary>
		void OnConnect(string arg);

		/// <summary>
		/// Answers Commit.
		/// </summary>
		void OnCommit(string arg);

		/// <summary>
		/// Answers SetGUID.
		/// </summary>
		void OnGUID(string arg);

		/// <summary>
		/// Answers ShowBannerView.
		/// </summary>
		void OnBannerView(string arg);

		/// <summary>
		/// Answers Offer.
		/// </summary>
		void OnOffer(string arg);
	}
}
