/*
 * Hashes UTF-8 text with MD5 or SHA-256 and returns the digest as hex, two characters per byte, or
 * null for null input.
 */
namespace com.dev.util.SecurityHelper
{
    using UnityEngine;
    using System.Text;
    using System.Security.Cryptography;

    public class HashHelper
    {
        /// <summary>
        /// Formats each byte as two lowercase hex digits with a leading zero, so 10 becomes "0a".
        /// </summary>
        private const string stringFormat = "x2";

        public static string md5(string input)
        {
            if (input != null)
            {
                // Use input string to calculate MD5 hash
                MD5 md5 = MD5.Create();
                byte[] inputBytes = Encoding.UTF8.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                // Convert the byte array to hexadecimal string
                StringBuilder sb = new StringBuilder();
                // MD5 yields 16 bytes, so the result is always 32 characters.
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString(stringFormat));
                }
                return sb.ToString();
            }
            else
            {
                return null;
            }
        }

        public static string sha256(string input)
        {
            if (input != null)
            {
                SHA256Managed crypt = new SHA256Managed();
                // SHA-256 yields 32 bytes, so the returned string has 64 characters.
                byte[] crypto = crypt.ComputeHash(Encoding.UTF8.GetBytes(input), 0, Encoding.UTF8.GetByteCount(input));
                StringBuilder hash = new StringBuilder();
                for (int i = 0; i < crypto.Length; i++)
                {
                    hash.Append(crypto[i].ToString(stringFormat));
                }
                return hash.ToString().ToLower();
            }
            else
            {
                return null;
            }
        }

    }
}
