using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UtilsCryptography
{
    /// <summary>
    /// Encrypts the configuration values that are marked as encrypted (AES; the key is derived here, a fresh
    /// IV heads each Base64 text).
    /// </summary>
    public static class CryptoProvider
    {
        private static readonly byte[] Key = new Rfc2898DeriveBytes("UtilsCryptography.CryptoProvider",
            Encoding.UTF8.GetBytes("configuration values"), 10000).GetBytes(32);

        public static string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            using (var stream = new MemoryStream())
            {
                aes.Key = Key;
                stream.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    crypto.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static string Decrypt(string text)
        {
            byte[] data = Convert.FromBase64String(text);
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
