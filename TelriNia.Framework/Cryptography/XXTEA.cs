/*
 * Packs bytes little-endian into 32-bit words and runs 6 + 52 / words mixing rounds over them,
 * then unpacks. Encrypt adds a word holding the byte count; Decrypt undoes each round in reverse
 * order and uses that trailing word to trim padding. Both return empty input unchanged.
 */
using System;

namespace TelriNia.Framework.Cryptography
{
    /// <summary>
    /// XXTEA (corrected block TEA) over little-endian 32-bit words with a 128-bit key (the given key
    /// is zero-padded or cut to 16 bytes). Encrypt appends the original length as a last word,
    /// Decrypt checks and removes it, so Decrypt(Encrypt(x)) == x.
    /// </summary>
    public static class XXTEA
    {
        private const uint Delta = 0x9E3779B9;

        public static byte[] Encrypt(byte[] data, byte[] key)
        {
            if (data.Length == 0)
            {
                return data;
            }
            // With the length word, non-empty data has at least two words; e.g. 5 bytes pack into
            // 2 words plus the length word, so n = 2.
            uint[] v = ToUInt32Array(data, true);
            uint[] k = ToUInt32Array(FixKey(key), false);
            int n = v.Length - 1;
            uint z = v[n], y, sum = 0, e;
            // Fewer words get more rounds; for n = 2, rounds = 6 + 52 / 3 = 23.
            int p, rounds = 6 + 52 / (n + 1);
            // The unchecked block makes every add and shift wrap modulo 2^32, even in a checked
            // build.
            unchecked
            {
                while (rounds-- > 0)
                {
                    sum += Delta;
                    e = sum >> 2 & 3;
                    for (p = 0; p < n; p++)
                    {
                        y = v[p + 1];
                        // Each word is mixed with its right neighbour y and the just-updated left
                        // word z.
                        z = v[p] += Mx(sum, y, z, p, e, k);
                    }
                    y = v[0];
                    // The last word wraps around to v[0]; p equals n here, so the key index uses
                    // n.
                    z = v[n] += Mx(sum, y, z, p, e, k);
                }
            }
            return ToByteArray(v, false);
        }

        /// <summary>
        /// Returns null when the decrypted length word does not fit the data (wrong key or data).
        /// </summary>
        public static byte[] Decrypt(byte[] data, byte[] key)
        {
            if (data.Length == 0)
            {
                return data;
            }
            uint[] v = ToUInt32Array(data, false);
            uint[] k = ToUInt32Array(FixKey(key), false);
            int n = v.Length - 1;
            uint z, y = v[0], e;
            int p, rounds = 6 + 52 / (n + 1);
            unchecked
            {
                // sum starts at the value Encrypt ended with and drops by Delta on each pass, so
                // the loop runs rounds times.
                uint sum = (uint)rounds * Delta;
                while (sum != 0)
                {
                    e = sum >> 2 & 3;
                    for (p = n; p > 0; p--)
                    {
                        z = v[p - 1];
                        y = v[p] -= Mx(sum, y, z, p, e, k);
                    }
                    z = v[n];
                    y = v[0] -= Mx(sum, y, z, p, e, k);
                    sum -= Delta;
                }
            }
            return ToByteArray(v, true);
        }

        private static uint Mx(uint sum, uint y, uint z, int p, uint e, uint[] k)
        {
            return unchecked((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z));
        }

        private static byte[] FixKey(byte[] key)
        {
            byte[] fixedKey = new byte[16];
            Array.Copy(key, fixedKey, Math.Min(key.Length, 16));
            return fixedKey;
        }

        private static uint[] ToUInt32Array(byte[] data, bool includeLength)
        {
            int words = (data.Length + 3) / 4;
            uint[] result = new uint[includeLength ? words + 1 : words];
            if (includeLength)
            {
                result[words] = (uint)data.Length;
            }
            for (int i = 0; i < data.Length; i++)
            {
                // Byte i goes to word i / 4 at bit offset 8 × (i mod 4); padding bytes at the end
                // stay zero.
                result[i >> 2] |= (uint)data[i] << ((i & 3) << 3);
            }
            return result;
        }

        private static byte[] ToByteArray(uint[] data, bool includeLength)
        {
            int length = data.Length << 2;
            if (includeLength)
            {
                uint stored = data[data.Length - 1];
                length -= 4;
                // The stored count must fall within the data's last three padding bytes; e.g. 12
                // bytes leave 8, so a stored value of 5 to 8 passes and anything else returns
                // null.
                if (stored > length || stored + 3 < length)
                {
                    return null;
                }
                length = (int)stored;
            }
            byte[] result = new byte[length];
            for (int i = 0; i < length; i++)
            {
                result[i] = (byte)(data[i >> 2] >> ((i & 3) << 3));
            }
            return result;
        }
    }
}
