/*
 * XSLT extension functions for stylesheets, adding statistics, permission and text helpers to the
 * framework's common set.
 */
using System.Text;
using System.Xml;
using System.Xml.XPath;
using TelriNia.Core.Business;
using TelriNia.Core.Security;
using TelriNia.Framework.Utility;

using TelriNia.Framework.Xml.Xsl;

namespace TelriNia.Core.Xml
{
    public class XslExtCommon : TelriNia.Framework.Xml.Xsl.XslExtCommon
    {
        public XPathNodeIterator statistic()
        {
            return StatisticBiz.Current.Iterator;
        }

        public bool has(int groupId, int flag)
        {
            // The arguments are passed in the order flag, groupId, the reverse of this method's
            // own parameters.
            return Authentication.HasPermissionAsBoolen(flag, groupId);
        }

        public string totitle(string title)
        {
            return Html.RemoveScript(title);
        }

        /// <summary>
        /// A repeat count of zero or less gives an empty string; ("ab", 3) gives "ababab".
        /// </summary>
        public string repeatstring(string str,int repeat)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < repeat; i++)
            {
                sb.Append(str);
            }

            return sb.ToString();
        }
    }
}
