using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace NetCommon
{
	/// <summary>
	/// 패킷 암호화. AES as LocalSecure does it: the key is the UTF-8 bytes of a 32-character string
	/// (256 bit), CBC, PKCS7, a zero IV, the output in Base64. Rijndael with a 128-bit block is AES,
	/// so Aes gives the same bytes as RijndaelManaged.
	/// </summary>
	public class AESRijndaelManaged
	{
		// Session 서버 키 (클라이언트에 내장). Auth와 Game 키는 서버 응답으로 받는다.
		public const string DefaultKey = "SESSION_AES_KEY_0123456789ABCDEF";

		byte[] _Key;

		public AESRijndaelManaged() : this(DefaultKey)
		{
		}

		public AESRijndaelManaged(string key)
		{
			SetKey(key);
		}

		public void SetKey(string key)
		{
			_Key = Encoding.UTF8.GetBytes(key);
		}

		Aes CreateCipher()
		{
			Aes cipher = Aes.Create();
			cipher.Mode = CipherMode.CBC;
			cipher.Padding = PaddingMode.PKCS7;
			cipher.Key = _Key;
			cipher.IV = new byte[16];
			return cipher;
		}

		public string AESEncrypt(string input)
		{
			if (string.IsNullOrEmpty(input))
			{
				return input;
			}

			using (Aes cipher = CreateCipher())
			using (MemoryStream msEncrypt = new MemoryStream())
			{
				using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, cipher.CreateEncryptor(), CryptoStreamMode.Write))
				{
					byte[] byInput = Encoding.UTF8.GetBytes(input);
					csEncrypt.Write(byInput, 0, byInput.Length);
				}
				return Convert.ToBase64String(msEncrypt.ToArray());
			}
		}

		public string AESDecrypt(string input)
		{
			if (string.IsNullOrEmpty(input))
			{
				return input;
			}

			using (Aes cipher = CreateCipher())
			using (MemoryStream msDecrypt = new MemoryStream())
			{
				using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, cipher.CreateDecryptor(), CryptoStreamMode.Write))
				{
					byte[] byInput = Convert.FromBase64String(input);
					csDecrypt.Write(byInput, 0, byInput.Length);
				}
				return Encoding.UTF8.GetString(msDecrypt.ToArray());
			}
		}
	}
}
