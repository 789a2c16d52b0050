using System.Text.RegularExpressions;

namespace TelriNia.Framework.Utility
{
    /// <summary>
    /// Cleaning of user HTML and conversion of UBB code.
    /// </summary>
    public static class Html
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase;
        private const string UrlPattern = @"(?:https?|ftp)://[^\s\[\]""<>]+|/[^\s\[\]""<>]*";

        /// <summary>
        /// Removes script elements, on* event attributes and javascript: URLs.
        /// </summary>
        public static string RemoveScript(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            text = Regex.Replace(text, @"<script[^>]*>[\s\S]*?</script\s*>|<script[^>]*/?>", string.Empty, Options);
            text = ReplaceNested(text, @"(<[^>]*?)\s+on\w+\s*=\s*(?:""[^""]*""|'[^']*'|[^\s>]+)", "$1");
            return ReplaceNested(text, @"(<[^>]*?=\s*[""']?)\s*javascript\s*:", "$1");
        }

        /// <summary>
        /// Plain text of a comment for the latest-comments list: quoted blocks, UBB and HTML tags
        /// removed, whitespace collapsed, so a comment that only quotes gives (almost) nothing.
        /// </summary>
        public static string FilterToCommentRank(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            text = ReplaceNested(text, @"\[quote(?:=[^\]]*)?\](?:(?!\[quote)[\s\S])*?\[/quote\]", string.Empty);
            text = Regex.Replace(text, @"\[/?\w+(?:=[^\]]*)?\]", string.Empty, Options);
            text = Regex.Replace(text, @"<[^>]*>", string.Empty);
            return Regex.Replace(text, @"\s+", " ").Trim();
        }

        /// <summary>
        /// HTML-encodes the text, then turns the UBB tags [b] [i] [u] [quote] [url] [url=] [img]
        /// [color=] [email] and line breaks into HTML.
        /// </summary>
        public static string UbbToHtml(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            text = System.Web.HttpUtility.HtmlEncode(text);
            text = Regex.Replace(text, @"\[(b|i|u)\]([\s\S]*?)\[/\1\]", "<$1>$2</$1>", Options);
            text = ReplaceNested(text, @"\[quote\]((?:(?!\[quote\])[\s\S])*?)\[/quote\]", "<blockquote>$1</blockquote>");
            text = Regex.Replace(text, @"\[url\](" + UrlPattern + @")\[/url\]", "<a href=\"$1\" target=\"_blank\">$1</a>", Options);
            text = Regex.Replace(text, @"\[url=(" + UrlPattern + @")\]([\s\S]*?)\[/url\]", "<a href=\"$1\" target=\"_blank\">$2</a>", Options);
            text = Regex.Replace(text, @"\[img\](" + UrlPattern + @")\[/img\]", "<img src=\"$1\" alt=\"\"/>", Options);
            text = Regex.Replace(text, @"\[color=(#?\w+)\]([\s\S]*?)\[/color\]", "<span style=\"color:$1\">$2</span>", Options);
            text = Regex.Replace(text, @"\[email\]([\w.+-]+@[\w.-]+)\[/email\]", "<a href=\"mailto:$1\">$1</a>", Options);
            return Regex.Replace(text, @"\r\n|\r|\n", "<br/>");
        }

        /// <summary>
        /// Replaces innermost matches first until nothing matches, so nested blocks are handled.
        /// </summary>
        private static string ReplaceNested(string text, string pattern, string replacement)
        {
            string result;
            while ((result = Regex.Replace(text, pattern, replacement, Options)) != text)
            {
                text = result;
            }
            return result;
        }
    }
}
