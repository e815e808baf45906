using UnityEngine;

/// <summary>
/// The message id of a label: the label on this object shows that message in the current
/// language each time it is enabled.
/// </summary>
public class LocalisedStringProperties : MonoBehaviour
{
	[SerializeField]
	string m_stringId;

	/// <summary>
	/// Gives the label on that object the message id, and shows the message.
	/// </summary>
	public static void SetLocalisedString(GameObject labelObject, string stringId)
	{
		LocalisedStringProperties properties = labelObject.GetComponent<LocalisedStringProperties>();
		if (properties == null)
		{
			properties = labelObject.AddComponent<LocalisedStringProperties>();
		}
		properties.m_stringId = stringId;
		properties.Apply();
	}

	void OnEnable()
	{
		Apply();
	}

	void Apply()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(m_stringId))
		{
			label.text = LanguageStrings.First.GetString(m_stringId);
		}
	}
}
