// Replacement for the helper library's DESCryption, written from its callers: DES (CBC, PKCS7) of the text's
// UTF-8 bytes, Base64 out. The key string is used as it is: its UTF-8 bytes are both the DES key and the IV
// (DES takes exactly 8 bytes, so a longer key is cut to its first 8 and a shorter one padded with zeros).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CKB.DotNet.CSharpLib.CryptionHandler
{
    public static class DESCryption
    {
        public static string Encrypt(string text, string key)
        {
            byte[] keyBytes = new byte[8];
            byte[] keyText = Encoding.UTF8.GetBytes(key);
            Array.Copy(keyText, keyBytes, Math.Min(8, keyText.Length));
            using (var des = new DESCryptoServiceProvider { Key = keyBytes, IV = keyBytes })
            using (var output = new MemoryStream())
            {
                using (var crypto = new CryptoStream(output, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    crypto.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
