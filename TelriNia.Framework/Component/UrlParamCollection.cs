/*
 * Collects request parameters in the order they are added and joins them as url-encoded key=value
 * pairs for paging links.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace TelriNia.Framework.Component
{
    /// <summary>
    /// Request parameters repeated in paging links; ToString gives "key=value&amp;key=value",
    /// url-encoded, without a leading ? or &amp;.
    /// </summary>
    public class UrlParamCollection
    {
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        public void Add<T>(HttpParam<T> param)
        {
            // The text is kept as the request sent it, whatever the parameter's state; a missing
            // value encodes to nothing, giving "key=".
            items.Add(new KeyValuePair<string, string>(param.Key, param.Text));
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> item in items)
            {
                // The ampersand goes only between pairs; e.g. two items give "a=1&b=2".
                if (sb.Length > 0)
                {
                    sb.Append('&');
                }
                sb.Append(HttpUtility.UrlEncode(item.Key)).Append('=').Append(HttpUtility.UrlEncode(item.Value));
            }
            return sb.ToString();
        }
    }
}
