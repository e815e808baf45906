using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// RSA encryption of text (UTF-8, OAEP with SHA-256) to and from Base64. The public key is a
	/// DER SubjectPublicKeyInfo, the private key a DER encrypted PKCS#8 with its password.
	/// </summary>
	public static class CipherRsa
	{
		private static RSA s_publicKey = null;
		private static RSA s_privateKey = null;

		/// <summary>
		/// Sets the key that decrypts, from its encrypted PKCS#8 bytes and password.
		/// </summary>
		public static void InitializePrivateKey(byte[] key, string password)
		{
			RSA rsa = RSA.Create();
			int bytesRead;
			rsa.ImportEncryptedPkcs8PrivateKey(password, key, out bytesRead);
			s_privateKey = rsa;
		}

		/// <summary>
		/// Sets the key that encrypts, from its SubjectPublicKeyInfo bytes.
		/// </summary>
		public static void InitializePublicKey(byte[] key)
		{
			RSA rsa = RSA.Create();
			int bytesRead;
			rsa.ImportSubjectPublicKeyInfo(key, out bytesRead);
			s_publicKey = rsa;
		}

		/// <summary>
		/// Encrypts the text with the public key; string.Empty when that fails.
		/// </summary>
		public static string EncryptToBase64(string text)
		{
			if (s_publicKey == null)
			{
				Debug.LogWarning("CipherRsa: no public key");
				return string.Empty;
			}
			try
			{
				byte[] encrypted = s_publicKey.Encrypt(Encoding.UTF8.GetBytes(text), RSAEncryptionPadding.OaepSHA256);
				return Convert.ToBase64String(encrypted);
			}
			catch (CryptographicException e)
			{
				Debug.LogWarning("CipherRsa.EncryptToBase64 failed: " + e.Message);
				return string.Empty;
			}
		}

		/// <summary>
		/// Decrypts Base64 text made by EncryptToBase64 with the private key; string.Empty when
		/// that fails.
		/// </summary>
		public static string DecryptFromBase64(string text)
		{
			if (s_privateKey == null)
			{
				Debug.LogWarning("CipherRsa: no private key");
				return string.Empty;
			}
			try
			{
				byte[] decrypted = s_privateKey.Decrypt(Convert.FromBase64String(text), RSAEncryptionPadding.OaepSHA256);
				return Encoding.UTF8.GetString(decrypted);
			}
			catch (Exception e) when (e is FormatException || e is CryptographicException)
			{
				Debug.LogWarning("CipherRsa.DecryptFromBase64 failed: " + e.Message);
				return string.Empty;
			}
		}
	}
}
