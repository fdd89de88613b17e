using System;
using System.Security.Cryptography;
using System.Text;

namespace ElmeNex.Utils
{
    /// <summary>
    /// AES encryption of short texts with a key made from a password string (its SHA-256). The
    /// output is Base64 of a random IV followed by the cipher text, so the same text encrypts
    /// differently each time but always decrypts with the same key.
    /// </summary>
    public static class Encryption
    {
        public static string SimpleEncryptFromString(string data, string key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
                byte[] iv = aes.IV;
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(data), iv);
                byte[] result = new byte[iv.Length + cipher.Length];
                iv.CopyTo(result, 0);
                cipher.CopyTo(result, iv.Length);
                return Convert.ToBase64String(result);
            }
        }

        /// <summary>
        /// Throws (FormatException or CryptographicException) when the text was not made by
        /// SimpleEncryptFromString with this key.
        /// </summary>
        public static string SimpleDecryptToString(string data, string key)
        {
            byte[] bytes = Convert.FromBase64String(data);
            using (Aes aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
                int ivLength = aes.BlockSize / 8;
                if (bytes.Length <= ivLength)
                    throw new CryptographicException("Encrypted data is too short");
                byte[] plain = aes.DecryptCbc(bytes.AsSpan(ivLength), bytes.AsSpan(0, ivLength));
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
