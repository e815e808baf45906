using UnityEngine;

/// <summary>
/// The part of the AssetBundle test screen that measures the loaded model for the camera.
/// </summary>
public partial class TestBoot_TestAssetBundle
{
	/// <summary>
	/// The world-space box around every renderer of the loaded object; zero when nothing with a
	/// renderer is loaded.
	/// </summary>
	private void GetBoundingSize(out Vector3 min, out Vector3 max)
	{
		min = Vector3.zero;
		max = Vector3.zero;
		if (null == mLoadObject)
		{
			return;
		}
		Renderer[] renderers = mLoadObject.GetComponentsInChildren<Renderer>();
		if (0 == renderers.Length)
		{
			return;
		}
		Bounds bounds = renderers[0].bounds;
		foreach (Renderer renderer in renderers)
		{
			bounds.Encapsulate(renderer.bounds.min);
			bounds.Encapsulate(renderer.bounds.max);
		}
		min = bounds.min;
		max = bounds.max;
	}
}
