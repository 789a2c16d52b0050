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
            List<string> t = new List<string>();
            foreach (Match m in Token.Matches(sql))
            {
                t.Add(m.Value);
            }
            StringBuilder s = new StringBuilder();
            string limit = null;
            // Inside datediff: 1 before the comma between a and b, 2 after it (a and b hold no parentheses).
            int diff = 0;
            int p = 0;
            for (int i = 0; i < t.Count; i++)
            {
                string w = t[i];
                string word = w.ToLowerInvariant();
                int j = Next(t, i);
                int k = Next(t, j);
                if (w[0] == '@')
                {
                    object value = p < given.Count ? Bind(given[p].Value) : DBNull.Value;
                    bound.AddWithValue("@p" + p, value);
                    s.Append("@p").Append(p++);
                }
                else if (w == "+" && (IsText(t, Previous(t, i)) || IsText(t, j)))
                {
                    s.Append("||");
                }
                else if (word == "select" && Is(t, j, "top") && k > 0 && char.IsDigit(t[k][0]))
                {
                    limit = t[k];
                    s.Append(w);
                    i = k;
                }
                else if (word == "now" && Is(t, j, "(") && Is(t, k, ")"))
                {
                    s.Append("datetime('now','localtime')");
                    i = k;
                }
                else if (word == "datediff" && Is(t, j, "(") && Is(t, k, "'d'") && Is(t, Next(t, k), ","))
                {
                    // b - a is written as -(a - b), so both arguments are copied in the order they are read.
                    s.Append("cast(-(julianday(date(");
                    diff = 1;
                    i = Next(t, k);
                }
                else if (w == "," && diff == 1)
                {
                    s.Append(")) - julianday(date(");
                    diff = 2;
                }
                else if (w == ")" && diff == 2)
                {
                    s.Append("))) as integer)");
                    diff = 0;
                }
                else
                {
                    s.Append(w);
                }
            }
            if (limit != null)
            {
                s.Append(" limit ").Append(limit);
            }
            return s.ToString();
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

        private static bool IsText(List<string> t, int i)
        {
            return i >= 0 && t[i][0] == '\'';
        }

        private static bool Is(List<string> t, int i, string text)
        {
            return i >= 0 && string.Equals(t[i], text, StringComparison.OrdinalIgnoreCase);
        }

        private static int Next(List<string> t, int i)
        {
            if (i < 0)
            {
                return -1;
            }
            do
            {
                i++;
            }
            while (i < t.Count && char.IsWhiteSpace(t[i][0]));
            return i < t.Count ? i : -1;
        }

        private static int Previous(List<string> t, int i)
        {
            do
            {
                i--;
            }
            while (i >= 0 && char.IsWhiteSpace(t[i][0]));
            return i;
        }
    }
}
