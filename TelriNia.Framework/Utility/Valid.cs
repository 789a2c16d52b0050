using System.Text.RegularExpressions;

namespace TelriNia.Framework.Utility
{
    /// <summary>
    /// Input rules for account fields; null is never valid.
    /// </summary>
    public static class Valid
    {
        /// <summary>
        /// 4-32 characters, a letter first, then letters and digits.
        /// </summary>
        public static bool AccountValidator(string value)
        {
            return value != null && Regex.IsMatch(value, @"^[A-Za-z][A-Za-z0-9]{3,31}\z");
        }

        /// <summary>
        /// 2-16 characters of letters, digits, CJK ideographs and underscores.
        /// </summary>
        public static bool NameValidator(string value)
        {
            return value != null && Regex.IsMatch(value, @"^[A-Za-z0-9_\u4e00-\u9fff]{2,16}\z");
        }

        public static bool EmailValidator(string value)
        {
            return value != null && Regex.IsMatch(value, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+\z");
        }

        /// <summary>
        /// 6-32 characters of any kind.
        /// </summary>
        public static bool PasswordValidator(string value)
        {
            return value != null && value.Length >= 6 && value.Length <= 32;
        }
    }
}
