using System;
using System.Security.Cryptography;
using System.Text;

namespace MimeZo.UtilityClasses
{
    /// <summary>
    /// Encrypts what the app hands to the site in a URL (AES, key shared with the server),
    /// giving URL-safe Base64.
    /// </summary>
    public class Encryption
    {
        public const string SharedKey = "MimeZo-site-session";

        public string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(SharedKey));
                aes.GenerateIV();
                byte[] data = Encoding.UTF8.GetBytes(plainText);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(result).Replace('+', '-').Replace('/', '_').TrimEnd('=');
            }
        }
    }
}
