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
            using (MD5 md5 = MD5.Create())
            {
                return TypeHelper.ByteArrayToHexString(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        public static string SHA1(string text)
        {
            using (System.Security.Cryptography.SHA1 sha1 = System.Security.Cryptography.SHA1.Create())
            {
                return TypeHelper.ByteArrayToHexString(sha1.ComputeHash(Encoding.UTF8.GetBytes(text)));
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
