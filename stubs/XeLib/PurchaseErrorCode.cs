// Purchase SDK stand-in (XeLib): why the last request failed.
namespace XeLib
{
	/// <summary>
	/// The reason behind a Failed state; None otherwise.
	/// </summary>
	public enum PurchaseErrorCode
	{
		None,
		NotInitialized,
		ProductNotFound,
	}
}
