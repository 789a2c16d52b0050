/*
 * Encrypts and decrypts strings with XXTEA, using a key read from configuration and carrying the
 * ciphertext as hex text. It also derives salted password hashes with PBKDF2.
 */
using System.Text;
using System.Security.Cryptography;
using TelriNia.Framework.Cryptography;
using TelriNia.Framework.Configuration;
using TelriNia.Framework.Utility;

namespace TelriNia.Core.Business
{
    public class SSO
    {
        /// <summary>
        /// The key is read once, when the class is first used, so later changes to the configured
        /// value do not reach this AppDomain.
        /// </summary>
        private static byte[] key = Encoding.UTF8.GetBytes(ConfigHelper.Core.SSO);

        public static string Encrypt(string value)
        {
            // The UTF-8 bytes are encrypted and then hex-encoded. Decrypt runs the same steps in
            // reverse with the same key.
            return TypeHelper.ByteArrayToHexString(XXTEA.Encrypt(Encoding.UTF8.GetBytes(value), key));
        }

        public static string Decrypt(string value)
        {
            return Encoding.UTF8.GetString(XXTEA.Decrypt(TypeHelper.HexStringToBitArray(value), key));
        }

        private static string Hash(string value)
        {
            HMACMD5 iHMAC_MD5 = new HMACMD5(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
            byte[] hHashValue = iHMAC_MD5.ComputeHash(Encoding.UTF8.GetBytes(value));

            return TypeHelper.ByteArrayToHexString(hHashValue);
        }

        public static string Salt()
        {
            return TelriNia.Framework.Utility.Cryptography.GenerateSalt();
        }

        /// <summary>
        /// Salted and stretched (PBKDF2, 10000 rounds); the result is 40 hex digits.
        /// </summary>
        public static string ProtectPassword(string password, string salt)
        {
            // The salt is UTF-8 encoded, so the same password and salt always give the same
            // result. A password is checked by recomputing this value with the stored salt and
            // comparing the two.
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(salt), 10000))
            {
                return TypeHelper.ByteArrayToHexString(pbkdf2.GetBytes(20));
            }
        }
    }
}
