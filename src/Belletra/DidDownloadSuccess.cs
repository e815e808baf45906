namespace Belletra
{
	/// <summary>
	/// Called when a downloadable asset has loaded, with what it holds.
	/// </summary>
	public delegate void DidDownloadSuccess(AssetBundleResult result);
}
