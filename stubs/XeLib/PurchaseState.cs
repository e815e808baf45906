// Purchase SDK stand-in (XeLib): the states of the billing service.
namespace XeLib
{
	/// <summary>
	/// Where the billing service stands.
	/// </summary>
	public enum PurchaseState
	{
		None,
		Initialized,
		GotProductList,
		Purchased,
		Canceled,
		Failed,
	}
}
