/*
 * Wraps a request's form, query string and cookies in lookups that turn each raw value into an
 * HttpParamValue, whose null text means the key is absent. Lookups also work without an
 * HttpContext: every collection then reads as empty, so each conversion reports None. Cookies come
 * back in an HttpCookieParam that also says whether the cookie held any text.
 */
using System.Collections.Specialized;
using System.Web;

namespace TelriNia.Framework.Component
{
    /// <summary>
    /// Reads the request's form, query string and cookies (unvalidated: posts carry HTML) as
    /// HttpParamValue objects whose conversions check type, length and range.
    /// </summary>
    public class HttpParamHelper
    {
        private readonly HttpContext context;

        internal HttpParamHelper(HttpContext context)
        {
            this.context = context;
        }

        public ParamCollection Form
        {
            // With a null context the wrapper is built over null, so all of its lookups return
            // null text.
            get { return new ParamCollection(context != null ? context.Request.Unvalidated.Form : null); }
        }

        public ParamCollection QueryString
        {
            get { return new ParamCollection(context != null ? context.Request.Unvalidated.QueryString : null); }
        }

        public CookieCollection Cookies
        {
            get { return new CookieCollection(context != null ? context.Request.Unvalidated.Cookies : null); }
        }

        /// <summary>
        /// The query-string value of key, or the form value when the query string lacks it.
        /// </summary>
        public HttpParamValue this[string key]
        {
            get
            {
                HttpParamValue value = QueryString[key];
                // HasText is true for an empty value too, so "?key=" wins over a posted key of the
                // same name and converts to None (or, for strings, an empty text), not the form
                // value.
                return value.HasText ? value : Form[key];
            }
        }

        public class ParamCollection
        {
            private readonly NameValueCollection values;

            internal ParamCollection(NameValueCollection values)
            {
                this.values = values;
            }

            public HttpParamValue this[string key]
            {
                // An absent key and a null collection both give null text.
                get { return new HttpParamValue(key, values != null ? values[key] : null); }
            }
        }

        public class CookieCollection
        {
            private readonly HttpCookieCollection values;

            internal CookieCollection(HttpCookieCollection values)
            {
                this.values = values;
            }

            public HttpCookieParam this[string key]
            {
                get
                {
                    HttpCookie cookie = values != null ? values[key] : null;
                    // A missing cookie gives null text; otherwise the cookie's Value is passed on
                    // unchanged.
                    return new HttpCookieParam(key, cookie != null ? cookie.Value : null);
                }
            }
        }

        public class HttpCookieParam
        {
            private readonly HttpParamValue value;
            private readonly bool hasValue;

            internal HttpCookieParam(string key, string text)
            {
                value = new HttpParamValue(key, text);
                // False for both a missing cookie and an empty value, while the string conversions
                // of Value still tell them apart: null is None and an empty text passes a zero
                // minimum length.
                hasValue = !string.IsNullOrEmpty(text);
            }

            public bool HasValue
            {
                get { return hasValue; }
            }

            public HttpParamValue Value
            {
                get { return value; }
            }
        }
    }
}
