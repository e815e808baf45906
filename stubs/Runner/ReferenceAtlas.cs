// Running-game stand-in: the atlas reference that points the UI's sprites at their loaded
// texture, which is not in these sources. It holds whether its texture is loaded.
using System.Collections;
using UnityEngine;

/// <summary>
/// A UI atlas whose texture is loaded on request and released.
/// </summary>
public class ReferenceAtlas : MonoBehaviour
{
	bool m_isLoaded;

	/// <summary>
	/// Loads the texture (from the local resources only, or from the downloads too), over a frame.
	/// </summary>
	public IEnumerator UpdateAtlas(bool onlyResources)
	{
		yield return null;
		m_isLoaded = true;
	}

	public void DestroyTexture(bool isUnload)
	{
		m_isLoaded = false;
	}
}
