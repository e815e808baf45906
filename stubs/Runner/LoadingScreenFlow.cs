// Running-game stand-in: the loading screen's flow, which is not in these sources. It plays one
// ident screen: fades in, holds until the assets are loaded, fades out, calling the callbacks its
// callers set.
using System.Collections;
using UnityEngine;

/// <summary>
/// The loading screen's flow over its ident screens (here one).
/// </summary>
public class LoadingScreenFlow : MonoBehaviour
{
	public delegate void TransitionEvent(int identIndex, int indexCount);

	/// <summary>
	/// Seconds of a fade, and of the wait before a delayed start.
	/// </summary>
	const float FADE_SECONDS = 0.5f;
	const int IDENT_COUNT = 1;

	public TransitionEvent TransitionInStart;
	public TransitionEvent TransitionInEnd;
	public TransitionEvent TransitionOutStart;
	public TransitionEvent TransitionOutEnd;

	/// <summary>
	/// Until set, the flow holds its screen after fading in.
	/// </summary>
	public bool AssetsLoaded { get; set; }

	public void StartFlow(bool isDelay)
	{
		StartCoroutine(Flow(isDelay));
	}

	IEnumerator Flow(bool isDelay)
	{
		if (isDelay)
		{
			yield return new WaitForSeconds(FADE_SECONDS);
		}
		for (int i = 0; i < IDENT_COUNT; i++)
		{
			Call(TransitionInStart, i);
			yield return new WaitForSeconds(FADE_SECONDS);
			Call(TransitionInEnd, i);
		}
		while (!AssetsLoaded)
		{
			yield return null;
		}
		Call(TransitionOutStart, IDENT_COUNT - 1);
		yield return new WaitForSeconds(FADE_SECONDS);
		Call(TransitionOutEnd, IDENT_COUNT - 1);
	}

	void Call(TransitionEvent transitionEvent, int identIndex)
	{
		if (transitionEvent != null)
		{
			transitionEvent(identIndex, IDENT_COUNT);
		}
	}
}
