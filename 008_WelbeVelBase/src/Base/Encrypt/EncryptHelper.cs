/*
 * Hashes text to an MD5 hex digest, treating null as empty. Each of the 16 hash bytes becomes two
 * lowercase hex digits, giving 32 characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace WelbeVel.Base.Encrypt
{
    public static class EncryptHelper
    {
        /// <summary>
        /// UTF-8字节的MD5，32位小写十六进制。
        /// </summary>
        public static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                var builder = new StringBuilder(32);
                foreach (byte b in hash)
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }
    }
}
