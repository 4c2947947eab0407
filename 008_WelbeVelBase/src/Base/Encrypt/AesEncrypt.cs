/*
 * Encrypts text with AES in ECB mode using a key derived from a string, and returns the ciphertext
 * as Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace WelbeVel.Base.Encrypt
{
    /// <summary>
    /// AES/ECB/PKCS7，密钥取UTF-8字节并补零或截断到16、24或32字节，密文以Base64表示。
    /// </summary>
    public static class AesEncrypt
    {
        public static string Encrypt(string plainText, string key)
        {
            using (var aes = Create(key))
            using (var encryptor = aes.CreateEncryptor())
            {
                // Null text is treated as empty. PKCS7 always adds padding, so 16 bytes of input
                // produce 32 bytes of ciphertext.
                byte[] plain = Encoding.UTF8.GetBytes(plainText ?? "");
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        private static Aes Create(string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key ?? "");
            // Picks the smallest AES key size that holds the bytes. For example, a 5-byte key is
            // padded to 16, a 20-byte key is padded to 24 (AES-192), and a 40-byte key is cut to
            // 32 (AES-256).
            int size = keyBytes.Length <= 16 ? 16 : keyBytes.Length <= 24 ? 24 : 32;
            Array.Resize(ref keyBytes, size);
            var aes = Aes.Create();
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = keyBytes;
            return aes;
        }
    }
}
