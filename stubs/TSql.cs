// Part of the SQL Server stand-in: rewrites the SQL Server syntax that the project's SQL uses into
// PostgreSQL's. convert, dateadd and datepart keep their names; functions.sql gives them in PostgreSQL.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Org.Database
{
    public static class TSql
    {
        private static readonly Regex Exec = new Regex(@"^\s*declare\s+@(\w+)\s[^']*\bset\s+@\1\s*=\s*'((?:[^']|'')*)'\s*exec\s*\(\s*@\1\s*\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Name = new Regex(@"\[([^\]]*)\]");
        private static readonly Regex DateFunction = new Regex(@"\b(convert|dateadd|datepart)\s*\(\s*(\w+)\s*,", RegexOptions.IgnoreCase);
        private static readonly Regex Top = new Regex(@"\G(?<!\w)select\s+top\s+(\d+)\b", RegexOptions.IgnoreCase);
        private static readonly Regex Union = new Regex(@"\G(?<!\w)union\b", RegexOptions.IgnoreCase);

        public static string ToPostgres(string sql)
        {
            var exec = Exec.Match(sql);
            if (exec.Success)
                sql = exec.Groups[2].Value.Replace("''", "'");
            sql = Name.Replace(sql, "\"$1\"");
            sql = DateFunction.Replace(sql, "$1('$2',");
            return CloseTops(sql);
        }

        // "select top N ..." becomes "(select ... limit N)", closed before the next union at its depth,
        // before the parenthesis that closes its depth, or at the end.
        private static string CloseTops(string sql)
        {
            var result = new StringBuilder();
            var open = new Stack<KeyValuePair<int, string>>();
            var depth = 0;
            var quoted = false;
            for (var i = 0; i <= sql.Length; i++)
            {
                if (i < sql.Length && (quoted || sql[i] == '\''))
                {
                    quoted ^= sql[i] == '\'';
                    result.Append(sql[i]);
                    continue;
                }
                if (i == sql.Length || sql[i] == ')' || Union.IsMatch(sql, i))
                    while (open.Count > 0 && open.Peek().Key == depth)
                        result.Append(" limit " + open.Pop().Value + ")");
                if (i == sql.Length)
                    break;
                var top = Top.Match(sql, i);
                if (top.Success)
                {
                    open.Push(new KeyValuePair<int, string>(depth, top.Groups[1].Value));
                    result.Append("(select");
                    i += top.Length - 1;
                    continue;
                }
                if (sql[i] == '(')
                    depth++;
                else if (sql[i] == ')')
                    depth--;
                result.Append(sql[i]);
            }
            return result.ToString();
        }
    }
}
