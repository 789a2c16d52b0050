namespace TelriNia.Framework.Cryptography
{
    /// <summary>
    /// System.Security.Cryptography.HMACMD5 under the framework's name.
    /// </summary>
    public class HMACMD5 : System.Security.Cryptography.HMACMD5
    {
        public HMACMD5(byte[] key)
            : base(key)
        {
        }
    }
}
