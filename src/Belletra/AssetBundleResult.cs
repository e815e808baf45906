using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// What a bundle request hands to its callbacks: the loaded bundle and, for a picture, its
	/// texture. Both are null after a failure.
	/// </summary>
	public class AssetBundleResult
	{
		internal AssetBundleResult(AssetBundle bundle, Texture texture)
		{
			this.Bundle = bundle;
			this.Texture = texture;
		}

		/// <summary>
		/// The picture of a picture bundle (DLCManager.Type.ASSET_BUNDLE_RESOURCE_TEX), else null.
		/// </summary>
		public Texture Texture { get; private set; }

		/// <summary>
		/// The loaded bundle, kept by DLCManager until it is unloaded.
		/// </summary>
		internal AssetBundle Bundle { get; private set; }
	}
}
