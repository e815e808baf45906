// NGUI stand-in: the base of the tweens, which move a value from its start to its end over a
// duration.
using UnityEngine;

/// <summary>
/// Plays from 0 to 1 over duration while enabled, shaping the factor by method and
/// animationCurve, then disables itself.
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

	private float m_factor = 0f;

	protected void Update()
	{
		m_factor = (duration > 0f) ? Mathf.Clamp01(m_factor + Time.deltaTime / duration) : 1f;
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
		if (m_factor >= 1f)
		{
			enabled = false;
		}
	}

	/// <summary>
	/// Starts again from the beginning.
	/// </summary>
	public void Reset()
	{
		m_factor = 0f;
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
