/*
 * Test screen that RSA-encrypts an editable plain text to Base64 and decrypts it back, showing
 * both results. Awake loads the public and private key assets from Resources and initializes
 * CipherRsa with them. OnEnable sets the delegate that OnGUI calls each frame.
 */
using UnityEngine;

using Belletra;

/// <summary>
/// TestBoot_TestRsa
/// テストメニューより起動する内部テスト用テストスクリプト.
/// RSA暗号化テスト用.
/// </summary>
public class TestBoot_TestRsa : TestBoot_TestBase
{
	private string plainText { get; set; }
	private string encryptedText { get; set; }
	private string decryptedText { get; set; }

	private System.Action m_onGUI = null;

	void Awake()
	{
		plainText = "12345";
		encryptedText = string.Empty;
		decryptedText = string.Empty;

        // Both assets must exist: a failed load leaves the reference null, and reading bytes from
        // it throws.
        TextAsset pubKeyData = Resources.Load( "Sdl/pub" ) as TextAsset;
        TextAsset priKeyData =  Resources.Load( "Sdl/pri" ) as TextAsset;

        CipherRsa.InitializePrivateKey( priKeyData.bytes, "YOUR_PRIVATE_KEY_PASSWORD" );
        CipherRsa.InitializePublicKey( pubKeyData.bytes );
	}

	void OnEnable()
	{
		m_onGUI = OnGUI_Main;
	}

	private void OnDisable()
	{
	}

	private void OnDestroy()
	{
	}

	void OnGUI()
	{
		if( m_onGUI != null ) { m_onGUI(); }
	}

	void OnGUI_Main()
	{
		plainText = GUILayout.TextField( plainText, GUILayout.MinHeight( 100.0f ) );
		GUILayout.Label( "Encrypted : " );
		// The return value is discarded, so edits to this field are not kept. encryptedText
		// changes only through Encrypt, and Decrypt reads that value.
		GUILayout.TextField( encryptedText, GUILayout.MinHeight( 100.0f ) );
		GUILayout.Label( "Decrypted : " + decryptedText );
		GUILayout.Space( 40.0f );

		if( GUILayout.Button( "Encrypt", GUILayout.MinHeight( 100.0f ) ) )
		{
			// 暗号化.
			encryptedText = CipherRsa.EncryptToBase64( plainText );
		}

		if( GUILayout.Button( "Decrypt", GUILayout.MinHeight( 100.0f ) ) )
		{
			// 復号化.
			decryptedText = CipherRsa.DecryptFromBase64( encryptedText );
		}

		if( GUILayout.Button( "Back", GUILayout.MinHeight( 100.0f ) ) )
		{
			EventDispatch.GenerateEvent( TestBootState.TransitionFlowEventName, new object[]{ TestBootState.emFlow.Rsa, TestBootState.emFlow.Main } );
		}
	}
}
