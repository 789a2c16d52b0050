namespace TelriNia.Framework.Xml.Xsl
{
    /// <summary>
    /// Base of the XSLT extension objects that the site registers with XsltArgumentProvider.
    /// </summary>
    public class XslExtCommon
    {
    }
}
