// Stand-in for SQL Server: parts T-SQL into statements and rewrites the T-SQL that LINQ to SQL,
// the project's own SQL and its schema script use into SQLite's dialect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    static class SqlText
    {
        static readonly Regex StatementStart = new Regex(@"\G(SELECT|INSERT|UPDATE|DELETE|CREATE|ALTER|DROP|USE)\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// The statements of a batch: parted by semicolons, or by a line that starts a new
        /// statement outside any parentheses (LINQ to SQL puts one statement a line).
        /// </summary>
        public static List<string> Statements(string sql)
        {
            var list = new List<string>();
            int depth = 0, start = 0;
            string lastWord = "";
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '[' || c == '"') { i = SkipQuoted(sql, i); continue; }
                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { while (i < sql.Length && sql[i] != '\n') i++; continue; }
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ';' && depth == 0) { Add(list, sql.Substring(start, i - start)); start = i + 1; continue; }
                else if (char.IsLetter(c) && (i == 0 || !char.IsLetterOrDigit(sql[i - 1]) && sql[i - 1] != '_' && sql[i - 1] != '@'))
                {
                    if (depth == 0 && StatementStart.IsMatch(sql, i) && LineStartsAt(sql, i) && !Regex.IsMatch(lastWord, "^(UNION|ALL|EXCEPT|INTERSECT)$", RegexOptions.IgnoreCase))
                    {
                        Add(list, sql.Substring(start, i - start));
                        start = i;
                    }
                    int end = i;
                    while (end < sql.Length && (char.IsLetterOrDigit(sql[end]) || sql[end] == '_')) end++;
                    lastWord = sql.Substring(i, end - i);
                    i = end - 1;
                }
            }
            Add(list, sql.Substring(start));
            return list;
        }

        static bool LineStartsAt(string sql, int i)
        {
            int j = i - 1;
            while (j >= 0 && (sql[j] == ' ' || sql[j] == '\t')) j--;
            return j < 0 || sql[j] == '\n' || sql[j] == '\r';
        }

        static void Add(List<string> list, string statement)
        {
            if (Regex.Replace(statement, @"--[^\n]*", "").Trim().Length > 0) list.Add(statement.Trim());
        }

        /// <summary>Index of the closing quote of the literal or bracketed name that starts at i.</summary>
        static int SkipQuoted(string sql, int i)
        {
            char close = sql[i] == '[' ? ']' : sql[i];
            for (int j = i + 1; j < sql.Length; j++)
            {
                if (sql[j] != close) continue;
                if (j + 1 < sql.Length && sql[j + 1] == close) { j++; continue; }
                return j;
            }
            return sql.Length - 1;
        }

        /// <summary>Index of the parenthesis that closes the one open at i (or of the end).</summary>
        static int ClosingParen(string sql, int i)
        {
            int depth = 0;
            for (int j = i; j < sql.Length; j++)
            {
                char c = sql[j];
                if (c == '\'' || c == '[' || c == '"') { j = SkipQuoted(sql, j); continue; }
                if (c == '(') depth++;
                else if (c == ')' && --depth == 0) return j;
            }
            return sql.Length;
        }

        /// <summary>Index where the select scope around i ends: its closing parenthesis or the end.</summary>
        static int ScopeEnd(string sql, int i)
        {
            int depth = 0;
            for (int j = i; j < sql.Length; j++)
            {
                char c = sql[j];
                if (c == '\'' || c == '[' || c == '"') { j = SkipQuoted(sql, j); continue; }
                if (c == '(') depth++;
                else if (c == ')' && --depth < 0) return j;
            }
            return sql.Length;
        }

        public static string ToSqlite(string statement)
        {
            var code = new StringBuilder();
            var literals = new List<string>();
            // Rewrites apply outside string literals; an N before a literal is dropped.
            for (int i = 0; i < statement.Length; i++)
            {
                if (statement[i] != '\'') { code.Append(statement[i]); continue; }
                if (code.Length > 0 && (code[code.Length - 1] == 'N' || code[code.Length - 1] == 'n') &&
                    (code.Length == 1 || !char.IsLetterOrDigit(code[code.Length - 2]) && code[code.Length - 2] != '_'))
                    code.Length--;
                int end = SkipQuoted(statement, i);
                code.Append('\u0001').Append(literals.Count).Append('\u0002');
                literals.Add(statement.Substring(i, end - i + 1));
                i = end;
            }
            string sql = code.ToString();
            sql = Regex.Replace(sql, @"\[dbo\]\.|\bdbo\.", "", RegexOptions.IgnoreCase);
            // SCOPE_IDENTITY() and @@IDENTITY both become SQLite's last_insert_rowid(), the rowid
            // of the connection's latest insert, so the scope limit that SQL Server gives
            // SCOPE_IDENTITY() is not kept.
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@ROWCOUNT\b", "changes()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "datetime('now', 'localtime')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bsys\.databases\b", "temp.sys_databases", RegexOptions.IgnoreCase);
            // Schema: an identity key is SQLite's rowid; a rowversion gets a value on insert.
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", RegexOptions.IgnoreCase);
            // A rowversion column gets eight random bytes once, on insert, and keeps them on
            // update, unlike SQL Server, which gives it a new, ever-rising value on every insert
            // and update.
            sql = Regex.Replace(sql, @"\b(ROWVERSION|TIMESTAMP)\s+NOT\s+NULL\b", "$1 NOT NULL DEFAULT (randomblob(8))", RegexOptions.IgnoreCase);
            sql = RewriteConvert(sql);
            sql = RewriteTop(sql);
            return Regex.Replace(sql, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>CONVERT(Type, expression) becomes CAST(expression AS Type).</summary>
        static string RewriteConvert(string sql)
        {
            Match m;
            while ((m = Regex.Match(sql, @"\bCONVERT\s*\(", RegexOptions.IgnoreCase)).Success)
            {
                int open = m.Index + m.Length - 1, close = ClosingParen(sql, open);
                string inside = sql.Substring(open + 1, close - open - 1);
                int comma = TopLevelComma(inside);
                string type = inside.Substring(0, comma).Trim(), expression = inside.Substring(comma + 1).Trim();
                sql = sql.Substring(0, m.Index) + "CAST(" + expression + " AS " + type + ")" + sql.Substring(close + 1);
            }
            return sql;
        }

        static int TopLevelComma(string s)
        {
            int depth = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (s[i] == ',' && depth == 0) return i;
            }
            throw new FormatException("CONVERT without a type: " + s);
        }

        /// <summary>SELECT TOP (n) ... becomes SELECT ... LIMIT n at the end of that select.</summary>
        static string RewriteTop(string sql)
        {
            Match m;
            while ((m = Regex.Match(sql, @"\bTOP\s*(\(\s*([^)]+?)\s*\)|(\d+))\s*", RegexOptions.IgnoreCase)).Success)
            {
                string count = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                sql = sql.Remove(m.Index, m.Length);
                int end = ScopeEnd(sql, m.Index);
                sql = sql.Substring(0, end).TrimEnd() + " LIMIT " + count + (end < sql.Length ? sql.Substring(end) : "");
            }
            return sql;
        }

        /// <summary>
        /// How a result column is sent: by the type the table declares for it, or, for an
        /// expression, by the values it holds.
        /// </summary>
        public static Column ColumnOf(string name, string declared, List<object> values)
        {
            var column = new Column { Name = name };
            string t = (declared ?? "").ToUpperInvariant();
            if (Regex.IsMatch(t, "ROWVERSION|TIMESTAMP|BINARY|BLOB|IMAGE")) column.Kind = ColumnKind.VarBinary;
            else if (t.Contains("BIGINT")) column.Kind = ColumnKind.BigInt;
            else if (t.Contains("INT")) column.Kind = ColumnKind.Int;
            else if (t.Contains("BIT")) column.Kind = ColumnKind.Bit;
            else if (t.Contains("DATE") || t.Contains("TIME")) column.Kind = ColumnKind.DateTime;
            else if (Regex.IsMatch(t, "DEC|NUMERIC|MONEY"))
            {
                column.Kind = ColumnKind.Decimal;
                var ps = Regex.Match(t, @"\(\s*\d+\s*,\s*(\d+)\s*\)");
                column.Scale = ps.Success ? int.Parse(ps.Groups[1].Value) : t.Contains("MONEY") ? 4 : 0;
            }
            else if (Regex.IsMatch(t, "FLOAT|REAL|DOUBLE")) column.Kind = ColumnKind.Float;
            else if (Regex.IsMatch(t, "CHAR|TEXT|CLOB|XML")) column.Kind = ColumnKind.NVarChar;
            else if (values.Count == 0 || values[0] is string) column.Kind = ColumnKind.NVarChar;
            else if (values[0] is bool) column.Kind = ColumnKind.Bit;
            else if (values[0] is DateTime) column.Kind = ColumnKind.DateTime;
            else if (values[0] is byte[]) column.Kind = ColumnKind.VarBinary;
            else if (values[0] is double || values[0] is float) column.Kind = ColumnKind.Float;
            else if (values[0] is decimal)
            {
                column.Kind = ColumnKind.Decimal;
                column.Scale = values.Max(v => (decimal.GetBits(Convert.ToDecimal(v))[3] >> 16) & 0xff);
            }
            else column.Kind = values.All(v => Convert.ToInt64(v) >= int.MinValue && Convert.ToInt64(v) <= int.MaxValue) ? ColumnKind.Int : ColumnKind.BigInt;
            return column;
        }
    }
}
