/*
 * Overrides Init to replace the base provider's args with a new XsltArgumentList that registers
 * XslExtCommon and XslExtNodeSet as XSLT extension objects.
 */
using System.Xml.Xsl;
using TelriNia.Framework.AppBlock;
using TelriNia.Framework.Provider;
using TelriNia.Framework.Xml.Xsl;

namespace TelriNia.Core.Xml
{
    public class XsltArgumentProvider : TelriNia.Framework.Provider.XsltArgumentProvider
    {
        protected override void Init()
        {
            // args is a static field on the base provider, so this replaces the argument list for
            // every user of it.
            TelriNia.Framework.Provider.XsltArgumentProvider.args = new XsltArgumentList();
            TelriNia.Framework.Provider.XsltArgumentProvider.args.AddExtensionObject("http://cszi.com/XSL/Common/2008", new XslExtCommon());
            TelriNia.Framework.Provider.XsltArgumentProvider.args.AddExtensionObject("http://cszi.com/XSL/NodeSet/2008", new XslExtNodeSet());
        }
    }
}
