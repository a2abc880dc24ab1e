using System;
using System.Security.Cryptography;
using System.Text;

namespace EZStoredProc
{
	/// <summary>
	/// Encrypts and decrypts text with TripleDES, as base64. The cipher key and IV are taken from
	/// the SHA-256 hash of the key text, so any key length works and the same text and key always
	/// give the same result.
	/// </summary>
	public class CryptoSymmetric
	{
		private byte[] key = new byte[24];
		private byte[] iv = new byte[8];

		public CryptoSymmetric(string key)
		{
			byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(key));
			Array.Copy(hash, 0, this.key, 0, 24);
			Array.Copy(hash, 24, this.iv, 0, 8);
		}

		public string EncryptString(string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			return Convert.ToBase64String(transform(bytes, PaddingMode.PKCS7, true));
		}

		/// <summary>
		/// Base64 that this key did not make still decrypts, without padding; when what comes out
		/// is not padded UTF-8 text, the decrypted bytes are returned as base64.
		/// </summary>
		public string DecryptString(string base64Text)
		{
			byte[] bytes = transform(Convert.FromBase64String(base64Text), PaddingMode.None, false);
			int length = bytes.Length - (bytes.Length > 0 ? bytes[bytes.Length - 1] : 0);
			bool padded = length >= bytes.Length - 8 && length < bytes.Length;
			for (int index = length; padded && index < bytes.Length; index++)
			{
				padded = bytes[index] == bytes.Length - length;
			}
			try
			{
				if (padded)
				{
					return new UTF8Encoding(false, true).GetString(bytes, 0, length);
				}
			}
			catch (ArgumentException)
			{
			}
			return Convert.ToBase64String(bytes);
		}

		private byte[] transform(byte[] bytes, PaddingMode padding, bool encrypt)
		{
			using (TripleDES tripleDES = TripleDES.Create())
			{
				tripleDES.Padding = padding;
				ICryptoTransform transform = encrypt ? tripleDES.CreateEncryptor(key, iv) : tripleDES.CreateDecryptor(key, iv);
				return transform.TransformFinalBlock(bytes, 0, bytes.Length);
			}
		}
	}
}
