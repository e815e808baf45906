// Purchase SDK stand-in (XeLib): what the game's receipt watcher reports.
namespace XeLib
{
	/// <summary>
	/// The state of a receipt the game is sending to its server.
	/// </summary>
	public enum PurchaseReceiptResult
	{
		Sending,
		Succeeded,
		Error,
	}
}
