/*
 * Small conversions: joining any sequence into text, and turning byte arrays into hex text and
 * back.
 */
using System;
using System.Collections.Generic;

namespace TelriNia.Framework.Utility
{
    public static class TypeHelper
    {
        public static string Join<T>(string separator, IEnumerable<T> values)
        {
            return string.Join(separator, values);
        }

        /// <summary>
        /// Upper-case hex, two characters per byte.
        /// </summary>
        public static string ByteArrayToHexString(byte[] bytes)
        {
            // BitConverter gives "0A-FF" for the bytes 0x0A and 0xFF. Removing the dashes leaves
            // "0AFF".
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        /// <summary>
        /// Inverse of ByteArrayToHexString (either case); throws on malformed text.
        /// </summary>
        public static byte[] HexStringToBitArray(string hex)
        {
            if (hex.Length % 2 != 0)
            {
                throw new FormatException("Hex text must have an even length.");
            }
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each pair of characters is read in base 16, so "0aFF" gives 0x0A and 0xFF. A
                // pair such as "zz" throws FormatException.
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
