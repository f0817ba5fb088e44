/*
 * Encrypts and decrypts strings with Rijndael in CBC mode with a 128-bit block and PKCS7 padding.
 * Both methods build the key and IV the same way, so the output of one reverses in the other.
 * Encryption turns UTF-8 bytes into ciphertext and then Base64 text; decryption runs that path
 * backwards. Null or empty input is returned unchanged.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class LocalSecure
{
    // 256bit
    private const string key = "REPLACE_WITH_32_BYTE_SECRET_KEY!";

    public LocalSecure()
    {
    }
    public static string AESEncrypt(string Input)
    {
        if (string.IsNullOrEmpty(Input))
        {
            return Input;
        }

        RijndaelManaged RijndaelCipher = new RijndaelManaged();

        RijndaelCipher.KeySize = 256;
        RijndaelCipher.BlockSize = 128;
        RijndaelCipher.Mode = CipherMode.CBC;
        RijndaelCipher.Padding = PaddingMode.PKCS7;
        // The constant's UTF-8 bytes become the key, so they must number 32 to match KeySize 256;
        // changing it makes earlier ciphertext undecryptable.
        RijndaelCipher.Key = Encoding.UTF8.GetBytes(key);
        // The 128-bit block size requires a 16-byte IV, and decryption must use the same bytes.
        RijndaelCipher.IV = new byte[16];

        var cEncryptor = RijndaelCipher.CreateEncryptor(RijndaelCipher.Key, RijndaelCipher.IV);

        byte[] byEncrypt = null;
        // The inner using must close first: disposing the CryptoStream writes the final padded
        // block, so calling ToArray earlier would lose it.
        using (var msEncrypt = new MemoryStream())
        {
            using (var csEncrypt = new CryptoStream(msEncrypt, cEncryptor, CryptoStreamMode.Write))
            {
                byte[] byInput = Encoding.UTF8.GetBytes(Input);

                csEncrypt.Write(byInput, 0, byInput.Length);
            }

            byEncrypt = msEncrypt.ToArray();
        }

        
        // Base64 lets the ciphertext be stored as text; e.g. a 5-byte input pads to 16 bytes and
        // becomes 24 characters.
        string OutStr = System.Convert.ToBase64String(byEncrypt);

        return OutStr;
    }
    public static string AESDecrypt(string Input)
    {
        if (string.IsNullOrEmpty(Input))
        {
            return Input;
        }

        RijndaelManaged RijndaelCipher = new RijndaelManaged();

        RijndaelCipher.KeySize = 256;
        RijndaelCipher.BlockSize = 128;
        RijndaelCipher.Mode = CipherMode.CBC;
        RijndaelCipher.Padding = PaddingMode.PKCS7;
        RijndaelCipher.Key = Encoding.UTF8.GetBytes(key);
        RijndaelCipher.IV = new byte[16];

		// With no arguments the decryptor uses the Key and IV set just above.
		var cDecryptor = RijndaelCipher.CreateDecryptor();
        byte[] byOutput = null;
        using (var msDecrypt = new MemoryStream())
        {
            using (var csDecrypt = new CryptoStream(msDecrypt, cDecryptor, CryptoStreamMode.Write))
            {
                // Input that is not valid Base64 throws FormatException here.
                byte[] byInput = System.Convert.FromBase64String(Input);

                csDecrypt.Write(byInput, 0, byInput.Length);
            }

            byOutput = msDecrypt.ToArray();            
        }
        string OutStr = Encoding.UTF8.GetString(byOutput);
        return OutStr;
    }
}
