// Stand-in for SQL Server: runs T-SQL statements on the SQLite file of the current database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    class Database : IDisposable
    {
        static long lastTransactionId;
        readonly string folder;
        SqliteConnection connection;

        public Database(string folder)
        {
            this.folder = folder;
        }

        public long TransactionId { get; private set; }

        string FileOf(string name)
        {
            return Path.Combine(folder, name + ".db");
        }

        public void Use(string name)
        {
            Dispose();
            connection = new SqliteConnection("Data Source=" + FileOf(name));
            connection.Open();
            Run("PRAGMA busy_timeout = 10000");
        }

        public void Dispose()
        {
            if (connection != null) connection.Dispose();
            connection = null;
        }

        void Run(string sql)
        {
            using (var command = new SqliteCommand(sql, connection)) command.ExecuteNonQuery();
        }

        public void Begin()
        {
            Run("BEGIN");
            TransactionId = System.Threading.Interlocked.Increment(ref lastTransactionId);
        }

        public void Commit() { Run("COMMIT"); }

        public void Rollback()
        {
            try { Run("ROLLBACK"); } catch (SqliteException) { }
        }

        /// <summary>
        /// Runs a script batch by batch, the batches parted by GO lines; the first error stops it.
        /// </summary>
        public void RunScript(string script)
        {
            // GO is split out here. SQL Server itself does not accept GO, which only client tools
            // such as sqlcmd treat as a batch separator.
            foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                foreach (var statement in SqlText.Statements(batch))
                    Result(statement, new Dictionary<string, object>(), null);
            Dispose();
        }

        /// <summary>
        /// Runs the statements of one batch or sp_executesql call and gives the TDS answer: a result
        /// set or a row count for each, and an error that stops the rest.
        /// </summary>
        public byte[] Execute(string sql, Dictionary<string, object> parameters, bool rpc)
        {
            var w = new TdsWriter();
            int doneToken = rpc ? 0xFF : 0xFD;
            var statements = SqlText.Statements(sql);
            try
            {
                for (int i = 0; i < statements.Count; i++)
                {
                    bool last = i == statements.Count - 1 && !rpc;
                    long count = Result(statements[i], parameters, w);
                    w.Done((last ? 0 : TdsWriter.DoneMore) | (count >= 0 ? TdsWriter.DoneCount : 0), Math.Max(count, 0), doneToken);
                }
                if (statements.Count == 0 && !rpc) w.Done(0, 0);
                if (rpc) w.ReturnStatus(0).Done(0, 0, 0xFE);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("error: {0}\n  in: {1}", e.Message, sql);
                w.Error(e.Message).Done(TdsWriter.DoneError, 0, rpc ? 0xFE : 0xFD);
            }
            return w.ToArray();
        }

        /// <summary>
        /// Runs one statement; writes its result set when it has one. Returns the row count, or -1
        /// where there is none to give.
        /// </summary>
        long Result(string statement, Dictionary<string, object> parameters, TdsWriter w)
        {
            var use = Regex.Match(statement, @"^\s*USE\s+\[?([^\]]+?)\]?\s*;?\s*$", RegexOptions.IgnoreCase);
            if (use.Success)
            {
                Use(use.Groups[1].Value);
                return -1;
            }
            var create = Regex.Match(statement, @"^\s*CREATE\s+DATABASE\s+\[?([^\]]+?)\]?\s*;?\s*$", RegexOptions.IgnoreCase);
            if (create.Success)
            {
                // Creating a database only makes an empty SQLite file. It becomes the current
                // database only when none is open yet, whereas SQL Server's CREATE DATABASE never
                // changes the current database.
                File.AppendAllText(FileOf(create.Groups[1].Value), "");
                if (connection == null) Use(create.Groups[1].Value);
                return -1;
            }
            if (connection == null) Use("master");

            string sql = SqlText.ToSqlite(statement);
            // The listing is rebuilt from the .db files in the folder and has only a name column,
            // while SQL Server's sys.databases also lists its system databases and has many more
            // columns.
            if (sql.Contains("temp.sys_databases")) ListDatabases();
            using (var command = new SqliteCommand(sql, connection))
            {
                foreach (Match p in Regex.Matches(sql, @"@\w+"))
                {
                    object value;
                    if (command.Parameters.Contains(p.Value) || !parameters.TryGetValue(p.Value, out value)) continue;
                    command.Parameters.Add(new SqliteParameter(p.Value, ForSqlite(value)));
                }
                long count;
                using (var reader = command.ExecuteReader())
                {
                    if (reader.FieldCount == 0)
                        count = reader.RecordsAffected;
                    else
                        count = WriteResult(reader, w);
                }
                foreach (Match rv in Regex.Matches(statement, @"^\s*\[(\w+)\]\s+(ROWVERSION|TIMESTAMP)\b", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    // A rowversion changes with every write: new rows take the column default,
                    // updated rows get a new value from this trigger.
                    string table = Regex.Match(sql, @"CREATE\s+TABLE\s+\[?(\w+)\]?", RegexOptions.IgnoreCase).Groups[1].Value;
                    // SQL Server gives rowversion values that rise across the whole database on
                    // every insert and update. Here an update writes a random 8-byte value
                    // instead, so values of different rows cannot be ordered by when they were
                    // written.
                    Run(string.Format("CREATE TRIGGER [{0}_{1}] AFTER UPDATE ON [{0}] BEGIN UPDATE [{0}] SET [{1}] = randomblob(8) WHERE rowid = NEW.rowid; END", table, rv.Groups[1].Value));
                }
                return count;
            }
        }

        void ListDatabases()
        {
            Run("CREATE TEMP TABLE IF NOT EXISTS sys_databases (name TEXT)");
            Run("DELETE FROM temp.sys_databases");
            foreach (var file in Directory.GetFiles(folder, "*.db"))
                using (var insert = new SqliteCommand("INSERT INTO temp.sys_databases (name) VALUES (@name)", connection))
                {
                    insert.Parameters.Add(new SqliteParameter("@name", Path.GetFileNameWithoutExtension(file)));
                    insert.ExecuteNonQuery();
                }
        }

        static object ForSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (value is decimal) return (double)(decimal)value;
            if (value is byte || value is short || value is int) return Convert.ToInt64(value);
            return value;
        }

        static long WriteResult(SqliteDataReader reader, TdsWriter w)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            var columns = new List<Column>();
            for (int i = 0; i < reader.FieldCount; i++)
                columns.Add(SqlText.ColumnOf(reader.GetName(i), reader.GetDataTypeName(i), rows.Select(r => r[i]).Where(v => v != null && !(v is DBNull)).ToList()));
            if (w != null)
            {
                w.ColumnMetadata(columns);
                foreach (var row in rows) w.Row(columns, row);
            }
            return rows.Count;
        }
    }
}
