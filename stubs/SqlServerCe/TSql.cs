// Stand-in for SQL Server Compact 3.5 over SQLite: turns the T-SQL that LINQ to SQL sends in SQL Server
// Compact mode into SQLite's: names without [dbo]., TOP (n) as LIMIT n, OUTER APPLY as scalar subqueries,
// CONVERT as CAST, the DATEADD and DATEPART chains as strftime, LEN, string + as ||, @@IDENTITY, N'…'
// literals, and the CREATE TABLE of CreateDatabase. Dates are kept as sortable text
// ("yyyy-MM-dd HH:mm:ss.fff", strftime's own form).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class TSql
    {
        private const string DateFormat = "'%Y-%m-%d %H:%M:%f'";

        // T-SQL date part → strftime field.
        private static readonly Dictionary<string, string> s_DateFields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "year", "%Y" }, { "month", "%m" }, { "day", "%d" }, { "hour", "%H" }, { "minute", "%M" }, { "second", "%S" },
        };

        internal static string DateText(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        /// <param name="textParameters">Names of the parameters that hold strings.</param>
        internal static string Rewrite(string sql, ICollection<string> textParameters)
        {
            sql = Regex.Replace(sql, @"\[dbo\]\.", string.Empty);
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            sql = sql.Replace("@@IDENTITY", "last_insert_rowid()");
            if (sql.TrimStart().StartsWith("CREATE TABLE", StringComparison.OrdinalIgnoreCase))
            {
                return CreateTable(sql);
            }
            return Top(Apply(Concat(Calls(sql), textParameters)));
        }

        /// <summary>
        /// The table an "ALTER TABLE … ADD CONSTRAINT … FOREIGN KEY" names, or null for other text.
        /// </summary>
        internal static string ForeignKeyTable(string sql)
        {
            Match match = Regex.Match(sql, @"^\s*ALTER TABLE (?:\[dbo\]\.)?\[([^\]]+)\]\s+ADD\s+(?=CONSTRAINT .* FOREIGN KEY)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return match.Success ? match.Groups[1].Value : null;
        }

        internal static string ForeignKeyClause(string sql)
        {
            sql = Regex.Replace(sql, @"\[dbo\]\.", string.Empty);
            return Regex.Match(sql, @"CONSTRAINT .*", RegexOptions.IgnoreCase | RegexOptions.Singleline).Value.Trim();
        }

        /// <summary>
        /// An IDENTITY key becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT; text columns compare without
        /// case, as under SQL Server's default collation.
        /// </summary>
        private static string CreateTable(string sql)
        {
            Match identity = Regex.Match(sql, @"(\[[^\]]+\]) \w+ NOT NULL IDENTITY\b[^,\n]*", RegexOptions.IgnoreCase);
            if (identity.Success)
            {
                string key = @",\s*CONSTRAINT \[[^\]]+\] PRIMARY KEY \(" + Regex.Escape(identity.Groups[1].Value) + @"\)";
                if (Regex.IsMatch(sql, key, RegexOptions.IgnoreCase))
                {
                    sql = Regex.Replace(sql, key, string.Empty, RegexOptions.IgnoreCase);
                    sql = sql.Replace(identity.Value, identity.Groups[1].Value + " INTEGER PRIMARY KEY AUTOINCREMENT");
                }
            }
            // SQLite's NOCASE folds only ASCII letters, so 'É' and 'é' still compare unequal here,
            // while SQL Server's default case-insensitive collation treats them as equal.
            return Regex.Replace(sql, @"\b(N?VarChar|N?Char|N?Text)\b(\(\w+\))?", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// TOP (n) becomes LIMIT n at the end of its own SELECT: before the parenthesis that closes the
        /// SELECT, or at the end of the text.
        /// </summary>
        private static string Top(string sql)
        {
            Match top;
            while ((top = Regex.Match(sql, @"\bTOP\s*\(([^()]*)\)\s*", RegexOptions.IgnoreCase)).Success)
            {
                int end = SkipQuoted(sql, top.Index + top.Length);
                for (int depth = 0; end < sql.Length && (depth += sql[end] == '(' ? 1 : sql[end] == ')' ? -1 : 0) >= 0; )
                {
                    end = SkipQuoted(sql, end + 1);
                }
                sql = sql.Substring(0, top.Index) + sql.Substring(top.Index + top.Length, end - top.Index - top.Length)
                    + " LIMIT " + top.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }

        /// <summary>
        /// Rewrites the T-SQL function calls, inside out.
        /// </summary>
        private static string Calls(string sql)
        {
            var result = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                int skipped = SkipQuoted(sql, i);
                if (skipped > i)
                {
                    result.Append(sql, i, skipped - i);
                    i = skipped;
                    continue;
                }
                if (!char.IsLetter(sql[i]) || (i > 0 && sql[i - 1] == '@'))
                {
                    result.Append(sql[i++]);
                    continue;
                }
                int start = i;
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_'))
                {
                    i++;
                }
                string name = sql.Substring(start, i - start);
                int open = i;
                while (open < sql.Length && sql[open] == ' ')
                {
                    open++;
                }
                string call = open < sql.Length && sql[open] == '(' ? Call(name.ToUpperInvariant(), sql, open) : null;
                if (call == null)
                {
                    result.Append(name);
                    continue;
                }
                result.Append(call);
                i = CloseOf(sql, open) + 1;
            }
            return result.ToString();
        }

        private static string Call(string name, string sql, int open)
        {
            if (name != "CONVERT" && name != "DATEADD" && name != "DATEPART" && name != "LEN")
            {
                return null;
            }
            List<string> args = Split(sql.Substring(open + 1, CloseOf(sql, open) - open - 1)).Select(Calls).ToList();
            string part = name == "CONVERT" || name == "LEN" ? null : args[0].ToLowerInvariant();
            bool milliseconds = part == "ms" || part == "millisecond";
            // T-SQL also accepts date parts such as week, quarter or dayofyear, and abbreviations
            // such as yy, mm or dd. Here those give null, so the DATEADD or DATEPART call stays as
            // written, and SQLite has no function by that name.
            if (part != null && !milliseconds && !s_DateFields.ContainsKey(part))
            {
                return null;
            }
            switch (name)
            {
                case "CONVERT":
                    return Convert(args[0], args[1]);
                case "LEN":
                    return "length(rtrim(" + args[0] + "))";
                case "DATEADD":
                    // SQLite normalizes an overflowing date instead of clamping it, so month and
                    // year steps can land past the month's end. DATEADD(month, 1, '2001-01-31')
                    // gives 2001-03-03 here, where T-SQL gives 2001-02-28.
                    string amount = milliseconds ? "((" + args[1] + ") / 1000.0) || ' seconds'" : "(" + args[1] + ") || ' " + part + "s'";
                    return "strftime(" + DateFormat + ", " + args[2] + ", " + amount + ")";
                default:
                    return milliseconds ? "CAST(substr(strftime('%f', " + args[1] + "), 4) AS INTEGER)"
                        : "CAST(strftime('" + s_DateFields[part] + "', " + args[1] + ") AS INTEGER)";
            }
        }

        private static string Convert(string type, string value)
        {
            if (Regex.IsMatch(type, @"^(Int|BigInt|SmallInt|TinyInt|Bit)\b", RegexOptions.IgnoreCase))
            {
                return "CAST(" + value + " AS INTEGER)";
            }
            if (Regex.IsMatch(type, @"^(Decimal|Numeric|Money|Float|Real)\b", RegexOptions.IgnoreCase))
            {
                return "CAST(" + value + " AS REAL)";
            }
            // Any other target type, such as DateTime, leaves the value unchanged inside
            // parentheses. The optional third CONVERT argument is not used, though T-SQL uses it
            // as a style that picks the date or number format of the result.
            return Regex.IsMatch(type, @"^N?(VarChar|Char|Text)\b", RegexOptions.IgnoreCase) ? "CAST(" + value + " AS TEXT)" : "(" + value + ")";
        }

        /// <summary>
        /// T-SQL joins strings with +, SQLite with ||: a + with a plainly textual operand (a literal, a string
        /// parameter, a CONVERT to text, a string function, a group already joined) becomes ||. Groups first.
        /// </summary>
        private static string Concat(string sql, ICollection<string> textParameters)
        {
            var result = new StringBuilder();
            for (int i = 0; i < sql.Length; )
            {
                int skipped = SkipQuoted(sql, i);
                if (skipped > i || sql[i] != '(')
                {
                    skipped = Math.Max(skipped, i + 1);
                    result.Append(sql, i, skipped - i);
                    i = skipped;
                    continue;
                }
                int close = CloseOf(sql, i);
                result.Append('(').Append(Concat(sql.Substring(i + 1, close - i - 1), textParameters)).Append(')');
                i = close + 1;
            }
            sql = result.ToString();
            const string atom = @"'(?:[^']|'')*'|\[[^\]]*\](?:\.\[[^\]]*\])*|[@\w.]+";
            foreach (Match plus in Regex.Matches(sql, @"\s\+\s").Cast<Match>().Reverse().Where(m => DepthAt(sql, m.Index) == 0))
            {
                string left = sql.Substring(0, plus.Index).TrimEnd();
                if (left.EndsWith(")"))
                {
                    int open = left.Length - 1;
                    for (int depth = 1; depth > 0; )
                    {
                        open--;
                        depth += left[open] == ')' ? 1 : left[open] == '(' ? -1 : 0;
                    }
                    left = Regex.Match(left.Substring(0, open), @"\w*$").Value + left.Substring(open);
                }
                else
                {
                    left = Regex.Match(left, "(" + atom + ")$").Value;
                }
                int after = plus.Index + plus.Length;
                string right = Regex.Match(sql.Substring(after), @"^(\w*\(|" + atom + ")").Value;
                if (right.EndsWith("("))
                {
                    right = sql.Substring(after, CloseOf(sql, after + right.Length - 1) + 1 - after);
                }
                // Only the textual test decides the operator, which differs from T-SQL's type
                // precedence. For 1 + '2', the literal makes this ||, giving '12', where T-SQL
                // converts '2' to int and gives 3. For two text columns with no literal, parameter
                // or text function, the + stays, and SQLite adds them as numbers, so 'ab' + 'cd'
                // gives 0 instead of 'abcd'.
                if (IsText(left, textParameters) || IsText(right, textParameters))
                {
                    sql = sql.Substring(0, plus.Index) + " || " + sql.Substring(plus.Index + plus.Length);
                }
            }
            return sql;
        }

        private static bool IsText(string operand, ICollection<string> textParameters)
        {
            while (operand.StartsWith("(") && CloseOf(operand, 0) == operand.Length - 1)
            {
                operand = operand.Substring(1, operand.Length - 2).Trim();
            }
            return operand.StartsWith("'") || textParameters.Contains(operand)
                || Regex.IsMatch(operand, @"^(CAST\(.* AS TEXT\)|(LTRIM|RTRIM|UPPER|LOWER|SUBSTRING|REPLACE)\s*\(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline)
                || Regex.Matches(operand, @"\|\|").Cast<Match>().Any(m => DepthAt(operand, m.Index) == 0);
        }

        /// <summary>
        /// SQLite has no APPLY. LINQ to SQL's SQL Server Compact mode moves a projection's scalar subquery
        /// (a count, a TOP (1)) into "OUTER APPLY (…) AS [tN]": each [tN].[column] becomes the subquery for
        /// that column and the APPLY goes. An APPLY that may give more rows than one is left for SQLite to refuse.
        /// </summary>
        private static string Apply(string sql)
        {
            var applyPattern = new Regex(@"\s+(?:OUTER|CROSS) APPLY \(", RegexOptions.IgnoreCase);
            Match apply;
            for (int start = 0; (apply = applyPattern.Match(sql, start)).Success; )
            {
                int open = apply.Index + apply.Length - 1;
                int close = CloseOf(sql, open);
                start = close;
                string body = sql.Substring(open + 1, close - open - 1).Trim();
                Match alias = Regex.Match(sql.Substring(close + 1), @"^\s*AS (\[\w+\])");
                Match from = Regex.Matches(body, @"\sFROM\s").Cast<Match>().FirstOrDefault(m => DepthAt(body, m.Index) == 0);
                Match select = Regex.Match(body, @"^SELECT\s+(TOP\s*\(\s*1\s*\)\s*)?", RegexOptions.IgnoreCase);
                if (!alias.Success || from == null || !select.Success)
                {
                    continue;
                }
                string rest = body.Substring(from.Index);
                List<string> columns = Split(body.Substring(select.Length, from.Index - select.Length));
                bool aggregate = !Regex.IsMatch(rest, @"\bGROUP BY\b", RegexOptions.IgnoreCase)
                    && columns.All(c => Regex.IsMatch(c, @"\b(COUNT|SUM|MIN|MAX|AVG)\s*\(", RegexOptions.IgnoreCase));
                if (!select.Groups[1].Success && !aggregate)
                {
                    continue;
                }
                sql = sql.Remove(apply.Index, close + 1 + alias.Length - apply.Index);
                start = apply.Index;
                foreach (string column in columns)
                {
                    Match named = Regex.Match(column, @"^(.*?)(?:\s+AS\s+)?(\[[^\]]+\])$", RegexOptions.Singleline);
                    string expression = named.Groups[1].Value.Length == 0 || named.Groups[1].Value.EndsWith(".") ? column : named.Groups[1].Value;
                    sql = sql.Replace(alias.Groups[1].Value + "." + named.Groups[2].Value,
                        "(SELECT " + select.Groups[1].Value + expression + rest + ")");
                }
            }
            return sql;
        }

        /// <summary>
        /// Splits at the commas outside parentheses and quotes.
        /// </summary>
        private static List<string> Split(string text)
        {
            var parts = new List<string>();
            int start = 0;
            for (int i = 0, depth = 0; i <= text.Length; i++)
            {
                i = SkipQuoted(text, i);
                if (i == text.Length || (text[i] == ',' && depth == 0))
                {
                    parts.Add(text.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                else
                {
                    depth += text[i] == '(' ? 1 : text[i] == ')' ? -1 : 0;
                }
            }
            return parts;
        }

        /// <summary>
        /// The index just after the string literal or bracketed name at <paramref name="i"/>, or i itself.
        /// </summary>
        private static int SkipQuoted(string sql, int i)
        {
            if (i >= sql.Length || (sql[i] != '\'' && sql[i] != '['))
            {
                return i;
            }
            char end = sql[i] == '[' ? ']' : '\'';
            do
            {
                i = sql.IndexOf(end, i + 1);
                if (i < 0)
                {
                    return sql.Length;
                }
            }
            while (end == '\'' && ++i < sql.Length && sql[i] == '\'');
            return end == ']' ? i + 1 : i;
        }

        private static int DepthAt(string sql, int index)
        {
            int depth = 0;
            for (int i = SkipQuoted(sql, 0); i < index; i = SkipQuoted(sql, i + 1))
            {
                depth += sql[i] == '(' ? 1 : sql[i] == ')' ? -1 : 0;
            }
            return depth;
        }

        private static int CloseOf(string sql, int open)
        {
            int depth = 0;
            for (int i = open; i < sql.Length; i++)
            {
                i = SkipQuoted(sql, i);
                if (i >= sql.Length)
                {
                    break;
                }
                depth += sql[i] == '(' ? 1 : sql[i] == ')' ? -1 : 0;
                if (depth == 0)
                {
                    return i;
                }
            }
            return sql.Length - 1;
        }
    }
}
