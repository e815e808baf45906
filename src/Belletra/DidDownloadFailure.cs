namespace Belletra
{
	/// <summary>
	/// Called when a downloadable asset could not be loaded.
	/// </summary>
	public delegate void DidDownloadFailure(AssetBundleResult result);
}
