namespace TelriNia.Framework.Xml.Xsl
{
    /// <summary>
    /// XSLT extension object registered for node-set functions; no function is used yet.
    /// </summary>
    public class XslExtNodeSet
    {
    }
}
