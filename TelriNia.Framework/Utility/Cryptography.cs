using System;
using System.Security.Cryptography;
using System.Text;

namespace TelriNia.Framework.Utility
{
    /// <summary>
    /// Password hashes and salts; hashes are upper-case hex of the UTF-8 text's digest.
    /// </summary>
    public static class Cryptography
    {
        /// <summary>
        /// The stored password format: MD5 of the UTF-8 text as 32 upper-case hex characters.
        /// </summary>
        public static string CSMD5(string text)
        {
            return Hash(MD5.Create(), text);
        }

        public static string SHA1(string text)
        {
            return Hash(System.Security.Cryptography.SHA1.Create(), text);
        }

        private static string Hash(HashAlgorithm algorithm, string text)
        {
            using (algorithm)
            {
                return TypeHelper.ByteArrayToHexString(algorithm.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        /// <summary>
        /// 16 random bytes as base64 (24 characters).
        /// </summary>
        public static string GenerateSalt()
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            return Convert.ToBase64String(salt);
        }
    }
}
