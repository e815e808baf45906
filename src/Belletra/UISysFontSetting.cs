using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// A text drawn with the device's own font (names and other typed text): the label on its
	/// object shows text while this is enabled.
	/// </summary>
	public class UISysFontSetting : MonoBehaviour
	{
		string m_text = string.Empty;

		public string text
		{
			get { return m_text; }
			set
			{
				m_text = value;
				Show(enabled);
			}
		}

		void OnEnable()
		{
			Show(true);
		}

		void OnDisable()
		{
			Show(false);
		}

		void Show(bool isShown)
		{
			UILabel label = GetComponent<UILabel>();
			if (label != null)
			{
				label.text = m_text;
				label.enabled = isShown;
			}
		}
	}
}
