using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace TelriNia.Framework.Component
{
    /// <summary>
    /// A raw request value (null when the key is absent) with the checked conversions. Each
    /// conversion returns an HttpParam whose value is the given default, or default(T), unless
    /// its state is OK. A missing or empty value is None (strings: only a missing one).
    /// </summary>
    public class HttpParamValue
    {
        private delegate bool Parser<T>(string text, out T value);

        private readonly string key;
        private readonly string text;

        internal HttpParamValue(string key, string text)
        {
            this.key = key;
            this.text = text;
        }

        internal bool HasText
        {
            get { return text != null; }
        }

        #region String

        public new HttpParam<string> ToString()
        {
            return ToString((string)null);
        }

        public HttpParam<string> ToString(string defaultValue)
        {
            return ToString(defaultValue, 0, int.MaxValue, null);
        }

        public HttpParam<string> ToString(int minLength, int maxLength)
        {
            return ToString(null, minLength, maxLength, null);
        }

        public HttpParam<string> ToString(string defaultValue, int minLength, int maxLength)
        {
            return ToString(defaultValue, minLength, maxLength, null);
        }

        public HttpParam<string> ToString(int minLength, int maxLength, Predicate<string> validator)
        {
            return ToString(null, minLength, maxLength, validator);
        }

        /// <summary>
        /// The length must lie in [minLength, maxLength] (else OutOfRange) and the validator, when
        /// given, must accept the value (else Invalid).
        /// </summary>
        public HttpParam<string> ToString(string defaultValue, int minLength, int maxLength, Predicate<string> validator)
        {
            return CheckString(text, defaultValue, minLength, maxLength, validator);
        }

        /// <summary>
        /// Drops characters that are not allowed in XML and the markup characters &lt; &gt; &amp; " '
        /// before the length check.
        /// </summary>
        public HttpParam<string> ToXmlSafeString(int minLength, int maxLength)
        {
            string safe = null;
            if (text != null)
            {
                StringBuilder sb = new StringBuilder(text.Length);
                foreach (char c in text)
                {
                    if ((XmlConvert.IsXmlChar(c) || char.IsSurrogate(c)) && "<>&\"'".IndexOf(c) < 0)
                    {
                        sb.Append(c);
                    }
                }
                safe = sb.ToString();
            }
            return CheckString(safe, null, minLength, maxLength, null);
        }

        private HttpParam<string> CheckString(string value, string defaultValue, int minLength, int maxLength, Predicate<string> validator)
        {
            if (value == null)
            {
                return Result(defaultValue, HttpParamStateType.None);
            }
            if (value.Length < minLength || value.Length > maxLength)
            {
                return Result(defaultValue, HttpParamStateType.OutOfRange);
            }
            if (validator != null && !validator(value))
            {
                return Result(defaultValue, HttpParamStateType.Invalid);
            }
            return Result(value, HttpParamStateType.OK);
        }

        #endregion

        #region Numbers and dates

        public HttpParam<int> ToInt32()
        {
            return ToInt32(0);
        }

        public HttpParam<int> ToInt32(int defaultValue)
        {
            return ToInt32(defaultValue, int.MinValue, int.MaxValue);
        }

        /// <summary>
        /// A value outside [minValue, maxValue] is OutOfRange.
        /// </summary>
        public HttpParam<int> ToInt32(int defaultValue, int minValue, int maxValue)
        {
            HttpParam<int> result = Convert(defaultValue, (string s, out int v) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v));
            if (result.State == HttpParamStateType.OK && (result.Value < minValue || result.Value > maxValue))
            {
                return Result(defaultValue, HttpParamStateType.OutOfRange);
            }
            return result;
        }

        /// <summary>
        /// A record id: an integer above 0, else the failure value 0.
        /// </summary>
        public HttpParam<int> ToId()
        {
            return ToInt32(0, 1, int.MaxValue);
        }

        public HttpParam<byte> ToByte()
        {
            return Convert(default(byte), (string s, out byte v) => byte.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v));
        }

        public HttpParam<decimal> ToDecimal()
        {
            return Convert(default(decimal), (string s, out decimal v) => decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out v));
        }

        public HttpParam<DateTime> ToDateTime()
        {
            return ToDateTime(default(DateTime));
        }

        public HttpParam<DateTime> ToDateTime(DateTime defaultValue)
        {
            return Convert(defaultValue, (string s, out DateTime v) => DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out v));
        }

        /// <summary>
        /// "true", "on" and "1" are true; "false" and "0" are false; anything else is Invalid.
        /// </summary>
        public HttpParam<bool> ToBool()
        {
            return Convert(false, ParseBool);
        }

        private static bool ParseBool(string s, out bool value)
        {
            s = s.Trim().ToLowerInvariant();
            value = s == "true" || s == "on" || s == "1";
            return value || s == "false" || s == "0";
        }

        #endregion

        #region Enum

        public HttpParam<T> ToEnum<T>() where T : struct
        {
            return ToEnum(default(T));
        }

        /// <summary>
        /// By member name (any case) or number; the value must be a declared member.
        /// </summary>
        public HttpParam<T> ToEnum<T>(T defaultValue) where T : struct
        {
            return Convert(defaultValue, (string s, out T v) => Enum.TryParse(s, true, out v) && Enum.IsDefined(typeof(T), v));
        }

        #endregion

        private HttpParam<T> Convert<T>(T defaultValue, Parser<T> parser)
        {
            if (string.IsNullOrEmpty(text))
            {
                return Result(defaultValue, HttpParamStateType.None);
            }
            T value;
            if (!parser(text, out value))
            {
                return Result(defaultValue, HttpParamStateType.Invalid);
            }
            return Result(value, HttpParamStateType.OK);
        }

        private HttpParam<T> Result<T>(T value, HttpParamStateType state)
        {
            return new HttpParam<T>(key, text, value, state);
        }
    }
}
