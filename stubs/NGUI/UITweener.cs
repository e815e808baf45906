// NGUI stand-in: the base of the tweens, which move a value from its start to its end over a
// duration.
using UnityEngine;

/// <summary>
/// Plays from 0 to 1 (or back, when played in reverse) over duration while enabled, shaping the
/// factor by method and animationCurve, then disables itself and sends callWhenFinished, with
/// itself as the argument, to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public Method method = Method.Linear;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public float duration = 1f;
	public int tweenGroup = 0;
	/// <summary>
	/// Plays on unscaled time (as NGUI's default), so a paused game does not stop it.
	/// </summary>
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private float m_factor = 0f;
	private float m_direction = 1f;

	protected void Update()
	{
		m_factor = (duration > 0f) ? Mathf.Clamp01(m_factor + m_direction * (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration) : (m_direction > 0f ? 1f : 0f);
		float value = m_factor;
		switch (method)
		{
		case Method.EaseIn:
			value = 1f - Mathf.Cos(value * Mathf.PI * 0.5f);
			break;
		case Method.EaseOut:
			value = Mathf.Sin(value * Mathf.PI * 0.5f);
			break;
		case Method.EaseInOut:
			value = value - Mathf.Sin(value * Mathf.PI * 2f) / (Mathf.PI * 2f);
			break;
		}
		OnUpdate(animationCurve.Evaluate(value));
		if (m_direction > 0f ? m_factor >= 1f : m_factor <= 0f)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Plays on from where it is, towards the end (forward) or the start.
	/// </summary>
	public void Play(bool forward)
	{
		m_direction = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>
	/// Goes back to where its direction starts.
	/// </summary>
	public void Reset()
	{
		m_factor = (m_direction > 0f) ? 0f : 1f;
	}

	/// <summary>
	/// Applies the shaped factor to the tweened value.
	/// </summary>
	protected abstract void OnUpdate(float factor);

	/// <summary>
	/// Adds the tween to the object when it lacks one, and plays it from the start.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
		{
			tween = go.AddComponent<T>();
		}
		tween.duration = duration;
		tween.Reset();
		tween.enabled = true;
		return tween;
	}
}
