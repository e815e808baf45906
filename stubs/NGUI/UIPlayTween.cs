// NGUI stand-in: the component that plays a target's tweens when its object gets a chosen message.
using UnityEngine;

/// <summary>
/// On its trigger (NGUI's OnClick, OnDoubleClick or OnPress(true) message) plays, from the start,
/// the tweens of tweenGroup on tweenTarget (its own object when unset).
/// </summary>
public class UIPlayTween : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnDoubleClick,
		OnPressTrue,
	}

	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		Play(Trigger.OnClick);
	}

	void OnDoubleClick()
	{
		Play(Trigger.OnDoubleClick);
	}

	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			Play(Trigger.OnPressTrue);
		}
	}

	void Play(Trigger received)
	{
		if (!enabled || received != trigger)
		{
			return;
		}
		foreach (UITweener tween in ((tweenTarget != null) ? tweenTarget : gameObject).GetComponents<UITweener>())
		{
			if (tween.tweenGroup == tweenGroup)
			{
				tween.Play(true);
				tween.Reset();
			}
		}
	}
}
