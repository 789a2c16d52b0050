namespace TelriNia.Framework.Xml.Xsl
{
    /// <summary>
    /// The XSLT extension object that the Core XsltArgumentProvider registers under the NodeSet
    /// namespace. It has no members, since no stylesheet calls a function of that namespace.
    /// </summary>
    public class XslExtNodeSet
    {
    }
}
