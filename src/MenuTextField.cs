/*
 * Lets a tapped menu field edit its text with the platform touch keyboard and shows the result in
 * an NGUI label or a system-font label. A click opens one keyboard shared by all fields, or closes
 * it if one is open. OnGUI then polls that keyboard, and only the field that opened it copies,
 * filters and redraws the text. Init sets the starting text and font mode.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Text;

public class MenuTextField : MonoBehaviour {
	[SerializeField]
	UILabel m_textField = null;

	[SerializeField]
	Belletra.UISysFontSetting m_textFieldSys = null;
	/// <summary>
	/// Picks which label SetText writes to; only Init changes it.
	/// </summary>
	bool m_isDynamicFont = false;

	[SerializeField]
	bool m_isMask = false;

	[SerializeField]
	bool m_isMultiLine = false;

	[SerializeField]
	private TouchScreenKeyboardType m_keyboardType = TouchScreenKeyboardType.Default;
	
	/// <summary>
	/// Static, so every field shares one keyboard; m_keyboardTarget records which field opened it,
	/// and only that field reacts in OnGUI.
	/// </summary>
	static private TouchScreenKeyboard s_keyboard = null;
	private GameObject m_keyboardTarget = null;

	[SerializeField]
	int m_maxLength = 10;

	/// <summary>
	/// Holds the filtered, unmasked text even while the label shows asterisks.
	/// </summary>
	string m_text = string.Empty;
	public string text{
		get { return m_text; }
	}

	//オミット対象文字(指定のものが出るたびに文字列から削除）
	static private int[] s_exclusionWord = new int[]
	{ 
		9193, 
		9194, 
		9195, 
		9196, 
		9745, 
		9989, 
		9994, 
		9995, 
		10024, 
		10060, 
		10062, 
		10133, 
		10134, 
		10135, 
		10067, 
		10068, 
		10069, 
		10160, 
		10175, 
		12336, 
	};

	StringBuilder m_string = new StringBuilder(32);

	public void Init() {
		this.Init(string.Empty);
	}

	public void Init(string text) {
		this.Init(text, false);
	}

	public void Init(string text, bool dynamic) {
		m_text = text;
		m_isDynamicFont = dynamic;
		this.SetText(m_text, m_isDynamicFont);

		// Forgets any open keyboard, so no field goes on reading it.
		s_keyboard = null;
		m_keyboardTarget = null;
	}

	void OnClick() {

		// A click while any keyboard is open closes it instead of opening a second one.
		if(s_keyboard != null) {
			s_keyboard.active = false;
		}else{
			s_keyboard = TouchScreenKeyboard.Open(m_text, m_keyboardType, false, m_isMultiLine, m_isMask);
			m_keyboardTarget = this.gameObject;
		}
	}

	void OnGUI() {
		bool isDetected = false;

		if(s_keyboard == null) {
			return;
		}
		if (m_keyboardTarget != this.gameObject) {
			return;
		}

		// Runs on every GUI event, but the filtering below happens only when the keyboard text
		// differs from the stored text.
		if (m_text != s_keyboard.text) {
				isDetected = true;
				m_text = s_keyboard.text;
		}
		// Once the keyboard is done the shared reference is cleared, so the filtered text is not
		// written back to it below.
		if (s_keyboard.done) {
			s_keyboard = null;
			m_keyboardTarget = null;
		}

		if(isDetected){
			m_text = CheckPictographic(m_text);
			if(m_isMask) {
				m_text = Regex.Replace(m_text, @"[^a-zA-Z0-9]", string.Empty);
			}
			// The filtered text goes back to the keyboard before truncation, so the keyboard can
			// hold more than m_maxLength characters while the field keeps only the first
			// m_maxLength.
			if(s_keyboard != null && s_keyboard.text != m_text) {
				s_keyboard.text = m_text;
			}
			if(m_text.Length > m_maxLength) {
				m_text = m_text.Substring(0, m_maxLength);
			}
			// A masked field shows one asterisk per kept character, e.g. "ab12" shows as "****".
			if(m_isMask) {
				string replace = string.Empty;
				int length = m_text.Length;
				for(int i=0; i<length; i++) {
					replace += "*";
				}
				SetText(replace, m_isDynamicFont);
			}else{
				SetText(m_text, m_isDynamicFont);
			}
		}
	}

	void SetText(string text, bool dynamic) {
		if(dynamic) {
			m_textFieldSys.text = text;
		}else{
			m_textField.text = text;
		}
	}

	//絵文字チェック。発見したら文字列から除外する
	private string CheckPictographic(string text) 
	{
		//Private Use Area の文字は削除
		text = Regex.Replace(text, @"[\uE000-\uF8FF]", string.Empty);
		m_string.Length = 0;
		m_string.Append(text);

		bool detected = false;
		int length = m_string.Length;

		for (int i = 0; i < length; i++) {
			// A surrogate pair is joined into one code point; pairs from 0x1D000 to 0x1F77F are
			// removed whole, and i-- makes the next pass read the character that moved into slot
			// i.
			if(System.Char.IsSurrogate(m_string[i])) {
				int code = System.Char.ConvertToUtf32(m_string[i],m_string[i+1]);
				if((0x01D000 <= code) && (0x01F77F >= code)) {
					detected = true;
					m_string.Remove(i, 2);
					length = m_string.Length;
					i--;
					continue;
				}
				// A kept pair is stepped over whole, so its low surrogate is not read as a new pair.
				i++;
			} else {
				// Any other character is removed if it matches an entry of s_exclusionWord,
				// checked one by one.
				int code = (int)m_string[i];
				bool detect = false;
				for (int j = 0; j < s_exclusionWord.Length; ++j) 
				{
					if(code == s_exclusionWord[j])
					{
						detect = true;
						break;
					}
				}
				if(detect)
				{
					detected = true;
					m_string.Remove(i, 1);
					length = m_string.Length;
					i--;
					continue;
				}
			}
		}

		// When nothing was removed the string after the Private Use Area pass is returned, and the
		// builder is not turned into a string.
		if(detected) {
			return m_string.ToString();
		}
		return text;
	}
}
