// NGUI stand-in: the button component that sends a message to a target object when it is pressed.
using UnityEngine;

/// <summary>
/// On a press (NGUI's OnClick message) sends functionName to target, or to its own object when
/// target is unset, with the button's object as the argument when the method takes one.
/// Does nothing while disabled.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick && !string.IsNullOrEmpty(functionName))
		{
			GameObject receiver = (target != null) ? target : gameObject;
			receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
