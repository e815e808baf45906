/*
 * Test screen for the touch-screen keyboard. Buttons pick the keyboard type and the
 * autocorrection, multiline and secure options, Open shows a keyboard with them, and the typed
 * text is echoed below. Each OnGUI pass copies the keyboard's text into m_text when it differs.
 * With Limit on, everything but ASCII letters and digits is first stripped from the keyboard's own
 * text. Back raises the transition event from Keyboard to Main.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class TestBoot_TestKeyboard : TestBoot_TestBase
{
	private TouchScreenKeyboard m_keyboard;
	
	private TouchScreenKeyboardType m_type;
	private string                  m_text;
	private bool                    m_isAutoCorrection;
	private bool                    m_isMultiLine;
	private bool                    m_isSecure;
	private bool                    m_isLimit;
	
	//----------------------------------------------------------

	private void Awake()
	{
		m_text = string.Empty;
		m_isAutoCorrection = false;
		m_isMultiLine = false;
		m_isSecure = false;
		m_isLimit = false;
		m_keyboard = null;
	}
	
	private void OnGUI()
	{
		int index = 1;

		if( Belletra.CustomGUI.Button( ButtonRect( 0, index ), "Back" ) )
		{
			EventDispatch.GenerateEvent( TestBootState.TransitionFlowEventName, new object[]{ TestBootState.emFlow.Keyboard, TestBootState.emFlow.Main } );
		}
		index++;

		if( Belletra.CustomGUI.Button( ButtonRect( 0, index ), "Open" ) )
		{
			m_keyboard = TouchScreenKeyboard.Open( m_text, m_type, m_isAutoCorrection, m_isMultiLine, m_isSecure );
		}
		if( Belletra.CustomGUI.Button( ButtonRect( 1, index ), m_type.ToString() ) )
		{
			// Steps the type by its integer value and wraps to 0 once it reaches the count of enum
			// members.
			m_type = (TouchScreenKeyboardType)((int)m_type + 1);
			if( (int)m_type >= Utils.GetEnumCount<TouchScreenKeyboardType>() )
			{
				m_type = 0;
			}
		}
		index++;

		if( Belletra.CustomGUI.Button( ButtonRect( 0, index ), "AutoCorrection:" + GetOnOff(m_isAutoCorrection) ) )
		{
			m_isAutoCorrection = !m_isAutoCorrection;
		}
		
		if( Belletra.CustomGUI.Button( ButtonRect( 1, index ), "MultiLine:" + GetOnOff(m_isMultiLine) ) )
		{
			m_isMultiLine = !m_isMultiLine;
		}
		
		if( Belletra.CustomGUI.Button( ButtonRect( 2, index ), "Secure:" + GetOnOff(m_isSecure) ) )
		{
			m_isSecure = !m_isSecure;
		}
		index++;

		if( Belletra.CustomGUI.Button( ButtonRect( 0, index ), "Limit:" + GetOnOff(m_isLimit) ) )
		{
			m_isLimit = !m_isLimit;
		}
		index++;

		// Filtering and copying happen only after the text changes. Before Open, m_keyboard is
		// null and m_text stays as it is.
		if( m_keyboard != null && m_text != m_keyboard.text )
		{
			if( m_isLimit )
			{
				// For example "a b-1" becomes "ab1"; writing it back makes the keyboard itself
				// hold the filtered text.
				m_keyboard.text = Regex.Replace( m_keyboard.text, "[^a-zA-Z0-9]", "" );
			}
			m_text = m_keyboard.text;
		}
		Belletra.CustomGUI.Label( ButtonRect( 0, index ), "Input:" + m_text );
	}

	private string GetOnOff( bool flag )
	{
		return flag ? "ON" : "OFF";
	}
}
