// Running-game stand-in: the fading kind of loading screen, which is not in these sources.
using UnityEngine;

/// <summary>
/// A loading screen that fades; its GUI is the object it sits on.
/// </summary>
public class LoadingScreenTypeFade : MonoBehaviour
{
	/// <summary>
	/// The root of the loading screen's GUI.
	/// </summary>
	public Transform RootObject
	{
		get { return transform; }
	}
}
