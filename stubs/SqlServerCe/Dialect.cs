// Stand-in for SQL Server Compact 3.5 (see SqlCeConnection.cs): the SQL Server Compact spellings
// that LINQ to SQL and the data logger's archive send, translated for SQLite.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class Dialect
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        private static readonly Regex alterConstraint = new Regex(@"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+(ADD|DROP)\s+CONSTRAINT\s+\[?(\w+)\]?\s*(.*?)\s*$", Options);
        private static readonly Regex createIndex = new Regex(@"^(\s*CREATE\s+(?:UNIQUE\s+)?)(?:NON)?(?:CLUSTERED\s+)?INDEX\s+\[?(\w+)\]?\s+ON\s+\[?(\w+)\]?", Options);
        private static readonly Regex dropIndex = new Regex(@"^\s*DROP\s+INDEX\s+\[?(\w+)\]?\.\[?(\w+)\]?\s*$", Options);
        /// <summary>
        /// Unlike SQL Server Compact, which starts and steps numbering by IDENTITY(seed,
        /// increment), this stub drops the seed and increment and SQLite numbers the rows itself.
        /// For example, IDENTITY(100, 10) gives the first row of an empty table 1, not 100.
        /// </summary>
        private static readonly Regex identity = new Regex(@"\bINT\s+NOT\s+NULL\s+IDENTITY(\s*\(\s*\d+\s*,\s*\d+\s*\))?", Options);
        private static readonly Regex top = new Regex(@"\bSELECT\s+(DISTINCT\s+)?TOP\s*(?:\(([^()]*)\)|(\d+))\s*", Options);
        private static readonly Regex convert = new Regex(@"\bCONVERT\s*\(", Options);
        private static readonly Regex foreignKey = new Regex(@"^\s*CONSTRAINT\s+\[?(\w+)\]?\s+FOREIGN\s+KEY\s*\(.*?\)\s*REFERENCES\s+\[?(\w+)\]?.*?(?:ON\s+DELETE\s+(CASCADE|NO\s+ACTION|SET\s+NULL|SET\s+DEFAULT|RESTRICT))?\s*(?:ON\s+UPDATE.*)?$", Options);

        /// <summary>
        /// Returns the SQL for SQLite. Statements SQLite has no form for (adding and dropping a
        /// table's constraint) are carried out here, and a statement that does nothing is
        /// returned in their place.
        /// </summary>
        public static string Translate(SqliteConnection connection, SqliteTransaction transaction, string sql)
        {
            var m = alterConstraint.Match(sql);
            if (m.Success)
            {
                AlterConstraint(connection, transaction, m.Groups[1].Value, m.Groups[2].Value.ToUpperInvariant() == "ADD", m.Groups[3].Value, m.Groups[4].Value);
                return "SELECT 0 WHERE 0";
            }
            // SQL Server Compact's INFORMATION_SCHEMA views are live and have more columns. Here
            // they are temporary tables rebuilt before each statement that names them, so each is
            // a copy taken at that moment. TABLES holds only TABLE_NAME and TABLE_TYPE, and only
            // TABLES, INDEXES and REFERENTIAL_CONSTRAINTS exist.
            if (sql.IndexOf("INFORMATION_SCHEMA.", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                FillInformationSchema(connection, transaction);
                sql = Regex.Replace(sql, @"INFORMATION_SCHEMA\.(\w+)", x => "temp.INFORMATION_SCHEMA_" + x.Groups[1].Value.ToUpperInvariant(), Options);
            }
            // Index names are unique per table in SQL Server Compact and per file in SQLite.
            sql = createIndex.Replace(sql, "$1INDEX [$3.$2] ON [$3]");
            sql = dropIndex.Replace(sql, "DROP INDEX [$1.$2]");
            // An INTEGER column that is the primary key is numbered by SQLite on insert.
            sql = identity.Replace(sql, "INTEGER NOT NULL");
            sql = Regex.Replace(sql, @"\(\s*MAX\s*\)", "", Options);
            sql = Regex.Replace(sql, @"@@IDENTITY", "last_insert_rowid()", Options);
            sql = Regex.Replace(sql, @"(?<![\w\]'])N'", "'");
            sql = TopToLimit(sql);
            return ConvertToCast(sql);
        }

        /// <summary>
        /// SELECT TOP (n) … becomes SELECT … LIMIT n, the LIMIT at the end of that SELECT's
        /// parentheses (or of the statement).
        /// </summary>
        private static string TopToLimit(string sql)
        {
            foreach (Match m in top.Matches(sql).Cast<Match>().Reverse())
            {
                int end = ScopeEnd(sql, m.Index + m.Length);
                string count = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                sql = sql.Substring(0, end) + " LIMIT " + count + sql.Substring(end);
                sql = sql.Substring(0, m.Index) + "SELECT " + m.Groups[1].Value + sql.Substring(m.Index + m.Length);
            }
            return sql;
        }

        /// <summary>
        /// CONVERT(type, expression) becomes CAST(expression AS type), with the type's SQLite
        /// affinity; a date stays the text SQLite stores it as.
        /// </summary>
        private static string ConvertToCast(string sql)
        {
            foreach (Match m in convert.Matches(sql).Cast<Match>().Reverse())
            {
                int start = m.Index + m.Length;
                int end = ScopeEnd(sql, start);
                var parts = SplitTopLevel(sql.Substring(start, end - start));
                string type = parts[0].Trim().ToUpperInvariant();
                string expression = string.Join(",", parts.Skip(1));
                string cast = type.StartsWith("DATE") ? "(" + expression + ")"
                    : "CAST(" + expression + " AS " + (type.Contains("CHAR") || type.Contains("TEXT") ? "TEXT" : type.Contains("INT") || type == "BIT" ? "INTEGER" : "REAL") + ")";
                sql = sql.Substring(0, m.Index) + cast + sql.Substring(end + 1);
            }
            return sql;
        }

        /// <summary>
        /// The position of the parenthesis that closes the scope open at start, or the end.
        /// </summary>
        private static int ScopeEnd(string sql, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                if (sql[i] == '(')
                    depth++;
                else if (sql[i] == ')' && depth-- == 0)
                    return i;
            }
            return sql.TrimEnd().TrimEnd(';').Length;
        }

        private static List<string> SplitTopLevel(string text)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            int depth = 0;
            char quote = '\0';
            foreach (char c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                    quote = c;
                else if (c == '[')
                    quote = ']';
                else if (c == '(')
                    depth++;
                else if (c == ')')
                    depth--;
                else if (c == ',' && depth == 0)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            parts.Add(current.ToString());
            return parts;
        }

        private static void Execute(SqliteConnection connection, SqliteTransaction transaction, string sql, params object[] values)
        {
            using (var cmd = new SqliteCommand(sql, connection, transaction))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@v" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        private static List<object[]> Query(SqliteConnection connection, SqliteTransaction transaction, string sql, params object[] values)
        {
            var rows = new List<object[]>();
            using (var cmd = new SqliteCommand(sql, connection, transaction))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@v" + i, values[i]);
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
            }
            return rows;
        }

        /// <summary>
        /// SQLite keeps a table's constraints in its CREATE TABLE only, so the table is built anew
        /// with the constraint added or left out, its rows and indexes carried over.
        /// </summary>
        private static void AlterConstraint(SqliteConnection connection, SqliteTransaction transaction, string table, bool add, string name, string definition)
        {
            var create = Query(connection, transaction, "SELECT sql FROM main.sqlite_master WHERE type = 'table' AND name = @v0", table).Select(r => (string)r[0]).FirstOrDefault();
            if (create == null)
                throw new SqliteException("The table does not exist: " + table);
            int open = create.IndexOf('(');
            var items = SplitTopLevel(create.Substring(open + 1, create.LastIndexOf(')') - open - 1));
            var named = new Regex(@"^\s*CONSTRAINT\s+\[?" + Regex.Escape(name) + @"\]?\s", Options);
            if (add)
                items.Add(" CONSTRAINT [" + name + "] " + definition);
            else if (items.RemoveAll(item => named.IsMatch(item)) == 0)
                throw new SqliteException("The constraint does not exist: " + table + "." + name);
            var indexes = Query(connection, transaction, "SELECT sql FROM main.sqlite_master WHERE type = 'index' AND tbl_name = @v0 AND sql IS NOT NULL", table).Select(r => (string)r[0]).ToList();

            bool own = transaction == null;
            if (own)
            {
                Execute(connection, null, "PRAGMA foreign_keys = OFF");
                transaction = connection.BeginTransaction();
            }
            try
            {
                string rebuilt = table + "__rebuilt";
                Execute(connection, transaction, "CREATE TABLE [" + rebuilt + "] (" + string.Join(",", items) + ")");
                Execute(connection, transaction, "INSERT INTO [" + rebuilt + "] SELECT * FROM [" + table + "]");
                Execute(connection, transaction, "DROP TABLE [" + table + "]");
                Execute(connection, transaction, "ALTER TABLE [" + rebuilt + "] RENAME TO [" + table + "]");
                indexes.ForEach(index => Execute(connection, transaction, index));
                if (own)
                    transaction.Commit();
            }
            catch
            {
                if (own)
                    transaction.Rollback();
                throw;
            }
            finally
            {
                if (own)
                {
                    transaction.Dispose();
                    Execute(connection, null, "PRAGMA foreign_keys = ON");
                }
            }
        }

        /// <summary>
        /// The views of the schema that the archive reads, as temporary tables of this connection:
        /// TABLES, INDEXES (one row per indexed column) and REFERENTIAL_CONSTRAINTS (named foreign
        /// keys with their delete rule).
        /// </summary>
        private static void FillInformationSchema(SqliteConnection connection, SqliteTransaction transaction)
        {
            Execute(connection, transaction, "DROP TABLE IF EXISTS temp.INFORMATION_SCHEMA_TABLES");
            Execute(connection, transaction, "CREATE TEMP TABLE INFORMATION_SCHEMA_TABLES AS SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM main.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'");
            Execute(connection, transaction, "DROP TABLE IF EXISTS temp.INFORMATION_SCHEMA_INDEXES");
            Execute(connection, transaction, "CREATE TEMP TABLE INFORMATION_SCHEMA_INDEXES AS SELECT m.tbl_name AS TABLE_NAME, substr(m.name, length(m.tbl_name) + 2) AS INDEX_NAME, i.name AS COLUMN_NAME, i.seqno + 1 AS ORDINAL_POSITION FROM main.sqlite_master m, pragma_index_info(m.name) i WHERE m.type = 'index' AND m.sql IS NOT NULL");
            Execute(connection, transaction, "DROP TABLE IF EXISTS temp.INFORMATION_SCHEMA_REFERENTIAL_CONSTRAINTS");
            Execute(connection, transaction, "CREATE TEMP TABLE INFORMATION_SCHEMA_REFERENTIAL_CONSTRAINTS (CONSTRAINT_NAME, CONSTRAINT_TABLE_NAME, UNIQUE_CONSTRAINT_TABLE_NAME, DELETE_RULE)");
            foreach (var table in Query(connection, transaction, "SELECT name, sql FROM main.sqlite_master WHERE type = 'table'"))
            {
                string create = (string)table[1];
                int open = create.IndexOf('(');
                foreach (var item in SplitTopLevel(create.Substring(open + 1, create.LastIndexOf(')') - open - 1)))
                {
                    var fk = foreignKey.Match(item);
                    if (fk.Success)
                        Execute(connection, transaction, "INSERT INTO temp.INFORMATION_SCHEMA_REFERENTIAL_CONSTRAINTS VALUES (@v0, @v1, @v2, @v3)",
                            fk.Groups[1].Value, table[0], fk.Groups[2].Value, fk.Groups[3].Success ? Regex.Replace(fk.Groups[3].Value.ToUpperInvariant(), @"\s+", " ") : "NO ACTION");
                }
            }
        }
    }
}
