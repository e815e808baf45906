/*
 * Shows an integer as a row of digit sprites, index 0 holding the ones digit, with comma and extra
 * sprites that follow the same on/off state. Every setter stores its value and redraws through
 * UpdateDisplay, which subclasses can override.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class NumImage : MonoBehaviour {

	[SerializeField]
	protected UISprite[] m_spriteImage = null;

	[SerializeField]
	protected UISprite[] m_commaImage = null;

	[SerializeField]
	bool m_zeroVisible = false;

	protected int m_num = 0;

	[SerializeField]
	List<UISprite> m_attachImage = new List<UISprite>();

	protected int m_digit = 0;

	[SerializeField]
	string m_spriteNameFormat = string.Empty;

	bool m_enable = false;

	StringBuilder m_string = new StringBuilder(32);

	public int Num {
		get { return m_num;}
		set {
			m_num = value;
			UpdateDisplay();
		}
	}

	/// <summary>
	/// Hides MonoBehaviour.enabled: it only turns the sprites on or off and leaves the component
	/// running.
	/// </summary>
	new public bool enabled {
		get { return m_enable;}
		set {
			m_enable = value;
			UpdateDisplay();
		}
	}

	public bool ZeroVisible {
		get { return m_zeroVisible; }
		set {
			m_zeroVisible = value;
			this.UpdateDisplay();
		}
	}

	public int Digit {
		get { return m_digit; }
		set {
			m_digit = value;
			UpdateDisplay();
		}
	}

	virtual protected void UpdateDisplay() {

		if(m_spriteImage != null) {
			int value = m_num;
			// Digits are peeled from the low end: for 305 over five sprites, sprites 0 to 2 show
			// 5, 0, 3, and sprites 3 and 4 are hidden once value reaches 0, unless m_zeroVisible
			// is set. Sprite 0 always shows, so 0 displays as "0".
			for(int i=0; i<m_digit; i++) {
				UISprite image = m_spriteImage[i];
				if(image != null) {
					int num = value % 10;
					if(0 <= num && num < 10) {
						bool visible = (m_zeroVisible || value > 0 || i == 0);
						image.gameObject.SetActive(m_enable && visible);
						image.enabled = m_enable && visible;
						m_string.Length = 0;
						// The digit is passed as argument {0}, so a format of "n{0}" turns 5 into
						// "n5".
						m_string.AppendFormat(m_spriteNameFormat, num);
						image.spriteName = m_string.ToString();
						//カンマがあれば表示
						if(m_commaImage != null && m_commaImage.Length > i) {
							if(m_commaImage[i] != null) {
								UISprite comma = m_commaImage[i];
								comma.gameObject.SetActive(m_enable && visible);
								comma.enabled = m_enable && visible;
							}
						}
					}				
				}
				value = value / 10;
			}
			// Sprites past m_digit are only disabled; their GameObjects stay active.
			for(int i=m_digit; i<m_spriteImage.Length; i++) {
				m_spriteImage[i].enabled = false;
			}
		}

		foreach (UISprite image in m_attachImage) {
			if(image != null) {
				image.gameObject.SetActive(m_enable);
				image.enabled = m_enable;
			}
		}
	}

	void Start() {
		// Uses every digit sprite and applies the stored on/off state, which redraws.
		m_digit = m_spriteImage.Length;
		this.enabled = m_enable;
	}
}
