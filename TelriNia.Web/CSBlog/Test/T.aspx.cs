/*
 * A test page whose load writes the current year and month to the response. It keeps three more
 * samples that are not called: string splitting, a regex URL rewrite and reading the URL mapping
 * configuration.
 */
using System;
using System.Text.RegularExpressions;
using TelriNia.Framework.Configuration;
using System.Web.UI;

namespace TelriNia.Web.CSBlog.Test
{
    public partial class T : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only WriteYearMonth runs; the other samples are not called from Page_Load.
            WriteYearMonth();
        }

        void WriteYearMonth()
        {
            // The Y format specifier writes the year-month pattern of the current culture.
            Response.Write(string.Format("{0:Y}",DateTime.Now));
        }

        void WriteSplitSample()
        {
            String v = "10*20,40*50";
            int[,] t = { { 10, 20 }, { 40, 50 } };
            // t[0,1] is row 0, column 1, so this writes 20.
            Response.Write(t[0,1]);
            Response.Write("<br/>");
            String[] s = v.Split(',');
            foreach(String si in s)
            {
                Response.Write(si);
                Response.Write("<br/>");
            }
        }

        void WriteRegexRewrite()
        {
            Regex regex = new Regex("/T(.*)K(.*)M(.*).aspx", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            String o = "/T2K3M4.aspx";
            // A count of 1 replaces only the first match, so the sample turns /T2K3M4.aspx into
            // ~/Default.aspx?T2&amp;K3&amp;M4.
            Response.Write(regex.Replace(o, "~/Default.aspx?T$1&amp;K$2&amp;M$3", 1));
        }
        
        void WriteUrlMapping()
        {
            // 测试映射配置

            UrlMappingSetcion map = ConfigHelper.UrlMapping;
            Response.Write(map.Enabled);
            Response.Write("<br/>");
            Response.Write(map.XmlNs);
            Response.Write("<br/>");
            Response.Write(map.Rewrites[1].Name);
            Response.Write("<br/>");
            Response.Write(map.Rewrites[1].IgnoreCase);
            Response.Write("<br/>");
        }
    }
}
