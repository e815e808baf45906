using UnityEngine;

/// <summary>
/// The busy mark: shown or hidden as a whole, it turns while shown.
/// </summary>
public class GuiThrobber : MonoBehaviour
{
	const float DEGREES_PER_SECOND = 360f;

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	void Update()
	{
		transform.Rotate(0f, 0f, -DEGREES_PER_SECOND * IndependantTimeDelta.Delta);
	}
}
