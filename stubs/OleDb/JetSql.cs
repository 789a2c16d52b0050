// Stands in for the Jet OLE DB provider (System.Data.OleDb): the work goes to SQLite through Mono.Data.Sqlite.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Rewrites the Jet SQL that the providers use into SQLite and binds the parameters. Each @name
    /// placeholder, in order of appearance, takes the next parameter; "select top N" becomes a
    /// limit at the end (the SQL has no subqueries); + beside a string literal becomes ||; now() is
    /// the local time; datediff('d', a, b) is the number of day boundaries from a to b.
    /// </summary>
    internal static class JetSql
    {
        private static readonly Regex Token = new Regex(@"'(?:[^']|'')*'|\[[^\]]*\]|@\w*|\w+|\s+|.", RegexOptions.Compiled);

        public static string Rewrite(string sql, OleDbParameterCollection given, SqliteParameterCollection bound)
        {
            List<string> tokens = new List<string>();
            foreach (Match m in Token.Matches(sql))
            {
                tokens.Add(m.Value);
            }
            StringBuilder result = new StringBuilder();
            string limit = null;
            // Inside datediff: 1 before the comma between a and b, 2 after it (a and b hold no parentheses).
            int diff = 0;
            int parameter = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                string token = tokens[i];
                string word = token.ToLowerInvariant();
                int next = Next(tokens, i);
                int afterNext = Next(tokens, next);
                if (token[0] == '@')
                {
                    object value = parameter < given.Count ? Bind(given[parameter].Value) : DBNull.Value;
                    bound.AddWithValue("@p" + parameter, value);
                    result.Append("@p").Append(parameter++);
                }
                else if (token == "+" && (IsText(tokens, Previous(tokens, i)) || IsText(tokens, next)))
                {
                    result.Append("||");
                }
                else if (word == "select" && Is(tokens, next, "top") && afterNext > 0 && char.IsDigit(tokens[afterNext][0]))
                {
                    limit = tokens[afterNext];
                    result.Append(token);
                    i = afterNext;
                }
                else if (word == "now" && Is(tokens, next, "(") && Is(tokens, afterNext, ")"))
                {
                    result.Append("datetime('now','localtime')");
                    i = afterNext;
                }
                else if (word == "datediff" && Is(tokens, next, "(") && Is(tokens, afterNext, "'d'") && Is(tokens, Next(tokens, afterNext), ","))
                {
                    // b - a is written as -(a - b), so both arguments are copied in the order they are read.
                    result.Append("cast(-(julianday(date(");
                    diff = 1;
                    i = Next(tokens, afterNext);
                }
                else if (token == "," && diff == 1)
                {
                    result.Append(")) - julianday(date(");
                    diff = 2;
                }
                else if (token == ")" && diff == 2)
                {
                    result.Append("))) as integer)");
                    diff = 0;
                }
                else
                {
                    result.Append(token);
                }
            }
            if (limit != null)
            {
                result.Append(" limit ").Append(limit);
            }
            return result.ToString();
        }

        /// <summary>
        /// Values as SQLite stores them for Jet's types: dates as 'yyyy-MM-dd HH:mm:ss' text,
        /// booleans as 1/0, enums as their number, decimals as exact text.
        /// </summary>
        private static object Bind(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? 1 : 0;
            }
            if (value is Enum)
            {
                return Convert.ToInt64(value);
            }
            if (value is decimal)
            {
                return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            }
            return value;
        }

        private static bool IsText(List<string> tokens, int i)
        {
            return i >= 0 && tokens[i][0] == '\'';
        }

        private static bool Is(List<string> tokens, int i, string text)
        {
            return i >= 0 && string.Equals(tokens[i], text, StringComparison.OrdinalIgnoreCase);
        }

        private static int Next(List<string> tokens, int i)
        {
            if (i < 0)
            {
                return -1;
            }
            do
            {
                i++;
            }
            while (i < tokens.Count && char.IsWhiteSpace(tokens[i][0]));
            return i < tokens.Count ? i : -1;
        }

        private static int Previous(List<string> tokens, int i)
        {
            do
            {
                i--;
            }
            while (i >= 0 && char.IsWhiteSpace(tokens[i][0]));
            return i;
        }
    }
}
