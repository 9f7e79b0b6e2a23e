// Stand-in for the analyzer's real-time database server: runs the client's SQL on an in-memory
// SQLite database loaded from seed.sql and keeps every active query's rows to tell its client
// what changed.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace RtrdbServer
{
    internal sealed class Column
    {
        public string Name, Table, BaseName;
        public PolyType Type;
        public bool Primary, Nullable = true;
    }

    internal sealed class Param
    {
        public string Name;
        public object Value;
    }

    internal sealed class Result
    {
        public Column[] Columns = new Column[0];
        public List<object[]> Rows = new List<object[]>();
        public int Affected;
        public bool IsQuery, Changed;
    }

    internal sealed class DbError : Exception
    {
        public readonly uint Code;
        public DbError(uint code, string message) : base(message) { Code = code; }

        // Severity "error" in the top two bits, the subsystem from bit 16, the number below.
        public static uint Make(uint subsystem, uint code) => (2u << 30) | (subsystem << 16) | code;
        public const uint Sql = 4, Server = 2;
    }

    internal sealed class Row
    {
        public uint Id;
        public object[] Values;
    }

    internal sealed class Change
    {
        public byte Kind;           // Msg.RowInserted, RowUpdated or RowDeleted
        public uint Id, ClientRowId, Prior;
        public bool Ordered;
        public object[] Values;     // for an update only the changed columns are set
    }

    /// <summary>A query opened with the active cursor: its last rows, by key.</summary>
    internal sealed class ActiveQuery
    {
        public Session Owner;
        public uint ClientId, ServerId;
        public string Sql;
        public List<Param> Params;
        public Column[] Columns;
        public int[] KeyColumns;            // null: rows are told apart by all their values
        public bool Ordered;
        public Dictionary<string, Row> Rows = new Dictionary<string, Row>();
        public uint NextId = 1;
        public Dictionary<string, uint> PendingInserts = new Dictionary<string, uint>();
    }

    internal sealed class Database
    {
        public readonly object Sync = new object();
        private readonly SqliteConnection _conn;
        private readonly List<ActiveQuery> _active = new List<ActiveQuery>();
        private readonly Dictionary<string, Dictionary<string, (string Type, bool NotNull, bool Pk)>> _tables =
            new Dictionary<string, Dictionary<string, (string, bool, bool)>>(StringComparer.OrdinalIgnoreCase);

        // The catalog that clients read the schema from, built from the seed's tables.
        private const string Catalog = @"
CREATE TABLE tables (name varchar PRIMARY KEY, depth integer, derived_from varchar, persistence bool, pk_index varchar);
CREATE TABLE attributes (table_name varchar, name varchar, type varchar, not_null bool, persistence bool, isarray bool, ishidden bool, isprimary bool, PRIMARY KEY (table_name, name));
CREATE TABLE indexes (name varchar PRIMARY KEY, table_name varchar, type integer, is_unique bool, constraint_type integer, foreign_table varchar);
CREATE TABLE indexattrs (index_name varchar, index_order integer, attr_table varchar, attr_name varchar, PRIMARY KEY (index_name, index_order));
INSERT INTO tables SELECT name, 0, NULL, name NOT IN ('tables', 'attributes', 'indexes', 'indexattrs'), NULL FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%';
INSERT INTO attributes SELECT m.name, p.name, lower(p.type), p.""notnull"" <> 0, 1, 0, 0, p.pk > 0
  FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%' ORDER BY m.name, p.cid;
INSERT INTO indexes SELECT 'FK-' || m.name || '-' || f.""from"", m.name, 0, 0, 2, f.""table""
  FROM sqlite_master m, pragma_foreign_key_list(m.name) f WHERE m.type = 'table' AND f.seq = 0;
INSERT INTO indexattrs SELECT 'FK-' || m.name || '-' || f0.""from"", f.seq, m.name, f.""from""
  FROM sqlite_master m, pragma_foreign_key_list(m.name) f0, pragma_foreign_key_list(m.name) f
  WHERE m.type = 'table' AND f0.seq = 0 AND f.id = f0.id;";

        public Database(string seed)
        {
            _conn = new SqliteConnection("Data Source=:memory:");
            _conn.Open();
            // The analyzer's now() (e.g. "update alarm_log set check_time = now()").
            _conn.CreateFunction("now", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
            Exec(seed);
            Exec(Catalog);
        }

        private void Exec(string sql)
        {
            using (var cmd = _conn.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        public void Begin() => Exec("BEGIN");
        public void Commit() => Exec("COMMIT");
        public void Rollback() { try { Exec("ROLLBACK"); } catch (SqliteException) { } }

        /// <summary>An empty user is let in; a named one must match a row of users.</summary>
        public bool Authenticate(string user, string password)
        {
            if (string.IsNullOrEmpty(user))
                return true;
            lock (Sync)
            {
                using (var cmd = _conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT password FROM users WHERE name = $name";
                    cmd.Parameters.AddWithValue("$name", user);
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                            if ((r.IsDBNull(0) ? "" : r.GetValue(0).ToString()) == (password ?? ""))
                                return true;
                }
            }
            return false;
        }

        #region Statements

        /// <summary>Runs one statement of the client's dialect (caller holds Sync).</summary>
        public Result Run(string sql, IList<Param> parameters)
        {
            var d = Dialect.Translate(sql);
            try
            {
                using (var cmd = _conn.CreateCommand())
                {
                    cmd.CommandText = d.Sql;
                    int positional = 0;
                    foreach (Param p in parameters ?? new List<Param>())
                        cmd.Parameters.AddWithValue(":" + (p.Name?.TrimStart(':', '@', '$') ?? "p" + ++positional), ToSqlite(p.Value));
                    if (d.Kind == StatementKind.Query)
                    {
                        using (var r = cmd.ExecuteReader())
                            return Read(r);
                    }
                    if (d.Kind == StatementKind.Send)
                        return new Result { Affected = Convert.ToInt32(cmd.ExecuteScalar()) };
                    return new Result { Affected = cmd.ExecuteNonQuery(), Changed = true };
                }
            }
            catch (SqliteException e)
            {
                throw Translate(e);
            }
        }

        public static DbError Translate(SqliteException e)
        {
            var m = Regex.Match(e.Message, @"^SQLite Error \d+: '(.*)'\.?$", RegexOptions.Singleline);
            string text = m.Success ? m.Groups[1].Value : e.Message;
            uint code = text.StartsWith("no such table") ? 1u                  // TableNotFound
                : text.StartsWith("no such column") ? 128u                     // ColumnNotFound
                : text.Contains("syntax error") || text.Contains("incomplete input") ? 352u   // Syntax
                : text.StartsWith("UNIQUE constraint") ? 368u                  // DuplicateKey
                : text.StartsWith("NOT NULL constraint") ? 369u                // ColumnNotNullNotSet
                : text.StartsWith("FOREIGN KEY constraint") ? 296u             // QueryInsertForeignKeyFailed
                : 298u;                                                        // QueryInvalidSQL
            return new DbError(DbError.Make(DbError.Sql, code), text);
        }

        private Result Read(SqliteDataReader r)
        {
            var res = new Result { IsQuery = true, Columns = new Column[r.FieldCount] };
            DataTable schema = r.GetSchemaTable();
            for (int i = 0; i < r.FieldCount; i++)
            {
                var c = new Column { Name = r.GetName(i), Type = PolyType.Null };
                c.Table = schema.Rows[i]["BaseTableName"] as string;
                c.BaseName = schema.Rows[i]["BaseColumnName"] as string;
                if (c.Table != null && c.BaseName != null && TableColumns(c.Table).TryGetValue(c.BaseName, out var info))
                {
                    c.Type = TypeOf(info.Type);
                    c.Primary = info.Pk;
                    c.Nullable = !info.NotNull && !info.Pk;
                }
                else
                    c.Table = c.BaseName = null;
                res.Columns[i] = c;
            }
            var raw = new List<object[]>();
            while (r.Read())
            {
                var row = new object[r.FieldCount];
                r.GetValues(row);
                raw.Add(row);
            }
            // Expressions have no declared type: take it from the first value.
            for (int i = 0; i < res.Columns.Length; i++)
                if (res.Columns[i].Type == PolyType.Null)
                {
                    object first = raw.Select(x => x[i]).FirstOrDefault(v => !(v is DBNull));
                    res.Columns[i].Type = first is long ? PolyType.Integer : first is double ? PolyType.Float
                        : first is byte[] ? PolyType.Binary : PolyType.Char;
                }
            foreach (object[] row in raw)
            {
                for (int i = 0; i < row.Length; i++)
                    row[i] = FromSqlite(row[i], res.Columns[i].Type);
                res.Rows.Add(row);
            }
            res.Affected = res.Rows.Count;
            return res;
        }

        public Dictionary<string, (string Type, bool NotNull, bool Pk)> TableColumns(string table)
        {
            if (!_tables.TryGetValue(table, out var cols))
            {
                cols = new Dictionary<string, (string, bool, bool)>(StringComparer.OrdinalIgnoreCase);
                using (var cmd = _conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT name, type, \"notnull\", pk FROM pragma_table_info($t)";
                    cmd.Parameters.AddWithValue("$t", table);
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                            cols[r.GetString(0)] = (r.GetString(1), r.GetInt64(2) != 0, r.GetInt64(3) != 0);
                }
                _tables[table] = cols;
            }
            return cols;
        }

        private static PolyType TypeOf(string declared)
        {
            string t = declared.ToLowerInvariant();
            if (t.Contains("bool")) return PolyType.Boolean;
            if (t.Contains("date") || t.Contains("time")) return PolyType.DateTime;
            if (t.Contains("int")) return PolyType.Integer;
            if (t.Contains("float") || t.Contains("real") || t.Contains("doub") || t.Contains("numeric")) return PolyType.Float;
            if (t.Contains("bin") || t.Contains("blob")) return PolyType.Binary;
            return PolyType.Char;
        }

        private static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd", "dd-MMM-yyyy HH:mm:ss.FFFFFFF", "dd-MMM-yyyy"
        };

        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        private static object FromSqlite(object v, PolyType type)
        {
            if (v is DBNull)
                return v;
            var inv = CultureInfo.InvariantCulture;
            switch (type)
            {
                case PolyType.Integer:
                    if (v is long l) return unchecked((int)l);
                    if (v is double d) return (int)d;
                    return int.TryParse(v.ToString(), NumberStyles.Integer, inv, out int i) ? i : (object)DBNull.Value;
                case PolyType.Float:
                    if (v is long || v is double) return Convert.ToDouble(v, inv);
                    return double.TryParse(v.ToString(), NumberStyles.Float, inv, out double f) ? f : (object)DBNull.Value;
                case PolyType.Boolean:
                    if (v is long || v is double) return Convert.ToDouble(v, inv) != 0;
                    string s = v.ToString().Trim().ToLowerInvariant();
                    return s == "true" || s == "t" || s == "1" || s == "yes";
                case PolyType.DateTime:
                    return DateTime.TryParseExact(v.ToString(), DateFormats, inv, DateTimeStyles.None, out DateTime dt) ? dt : (object)DBNull.Value;
                case PolyType.Binary:
                    return v as byte[] ?? Msg.Text.GetBytes(Convert.ToString(v, inv));
                default:
                    return v is byte[] b ? Msg.Text.GetString(b) : v is double x ? x.ToString("R", inv) : Convert.ToString(v, inv);
            }
        }

        public static object ToSqlite(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is bool b) return b ? 1L : 0L;
            if (v is DateTime d) return d.ToString(DateFormat, CultureInfo.InvariantCulture);
            return v;
        }

        #endregion

        #region Active queries

        /// <summary>Opens an active query and returns its first rows (caller holds Sync).</summary>
        public ActiveQuery Open(Session owner, uint clientId, uint serverId, string sql, List<Param> parameters, out Result result)
        {
            result = Run(sql, parameters);
            var q = new ActiveQuery
            {
                Owner = owner, ClientId = clientId, ServerId = serverId, Sql = sql, Params = parameters,
                Columns = result.Columns, Ordered = Regex.IsMatch(sql, @"\border\s+by\b", RegexOptions.IgnoreCase),
            };
            // Rows are told apart by the primary key of the table whose whole key the query selects.
            foreach (var table in q.Columns.Where(c => c.Table != null).Select(c => c.Table).Distinct(StringComparer.OrdinalIgnoreCase))
            {
                var pk = TableColumns(table).Where(kv => kv.Value.Pk).Select(kv => kv.Key).ToList();
                var idx = pk.Select(k => Array.FindIndex(q.Columns, c => string.Equals(c.Table, table, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(c.BaseName, k, StringComparison.OrdinalIgnoreCase))).ToArray();
                if (pk.Count > 0 && idx.All(i => i >= 0))
                {
                    q.KeyColumns = idx;
                    break;
                }
            }
            // The first rows are numbered 1, 2, … in the order they are sent.
            foreach (var (key, values) in Keyed(q, result.Rows))
                q.Rows[key] = new Row { Id = q.NextId++, Values = values };
            _active.RemoveAll(a => a.Owner == owner && a.ClientId == clientId);
            _active.Add(q);
            return q;
        }

        public void Close(Session owner, uint clientId, uint serverId) =>
            _active.RemoveAll(a => a.Owner == owner && (a.ServerId == serverId || a.ClientId == clientId));

        public void Close(Session owner) { lock (Sync) _active.RemoveAll(a => a.Owner == owner); }

        public ActiveQuery Find(Session owner, uint serverId) => _active.FirstOrDefault(a => a.Owner == owner && a.ServerId == serverId);

        private static IEnumerable<(string, object[])> Keyed(ActiveQuery q, List<object[]> rows)
        {
            var seen = new Dictionary<string, int>();
            foreach (object[] row in rows)
            {
                if (q.KeyColumns != null)
                {
                    yield return (Key(row, q.KeyColumns), row);
                    continue;
                }
                string whole = Key(row, Enumerable.Range(0, row.Length).ToArray());
                seen[whole] = seen.TryGetValue(whole, out int n) ? n + 1 : 0;
                yield return (whole + "#" + seen[whole], row);
            }
        }

        public static string Key(object[] row, int[] columns) =>
            string.Join("\u001f", columns.Select(i => Signature(row[i])));

        private static string Signature(object v) =>
            v == null || v is DBNull ? "\u0000" :
            v is byte[] b ? "b" + Convert.ToBase64String(b) :
            v is DateTime d ? "d" + d.Ticks :
            v is double x ? "f" + x.ToString("R", CultureInfo.InvariantCulture) :
            v.GetType().Name[0] + Convert.ToString(v, CultureInfo.InvariantCulture);

        /// <summary>
        /// Runs every active query again after a change and sends each client what changed in its
        /// rows (caller holds Sync).
        /// </summary>
        public void Publish()
        {
            foreach (ActiveQuery q in _active.ToList())
            {
                Result now;
                try { now = Run(q.Sql, q.Params); }
                catch (DbError) { continue; }   // e.g. its table was dropped: nothing to tell
                var changes = new List<Change>();
                var next = new Dictionary<string, Row>();
                uint prior = 0;
                foreach (var (key, values) in Keyed(q, now.Rows))
                {
                    if (q.Rows.TryGetValue(key, out Row old))
                    {
                        object[] changed = new object[values.Length];
                        bool any = false;
                        for (int i = 0; i < values.Length; i++)
                            if (Signature(values[i]) != Signature(old.Values[i]))
                            {
                                changed[i] = values[i];
                                any = true;
                            }
                        if (any)
                            changes.Add(new Change { Kind = Msg.RowUpdated, Id = old.Id, Values = changed });
                        old.Values = values;
                        next[key] = old;
                    }
                    else if (q.PendingInserts.TryGetValue(key, out uint clientRow))
                    {
                        // A row this query's own client added: it learns the row's server id.
                        var row = next[key] = new Row { Id = q.NextId++, Values = values };
                        changes.Add(new Change { Kind = Msg.RowUpdated, Id = row.Id, ClientRowId = clientRow, Values = values });
                    }
                    else
                    {
                        var row = next[key] = new Row { Id = q.NextId++, Values = values };
                        changes.Add(new Change { Kind = Msg.RowInserted, Id = row.Id, Values = values, Ordered = q.Ordered, Prior = prior });
                    }
                    prior = next[key].Id;
                }
                foreach (var gone in q.Rows.Where(kv => !next.ContainsKey(kv.Key)))
                    changes.Insert(0, new Change { Kind = Msg.RowDeleted, Id = gone.Value.Id });
                q.Rows = next;
                q.PendingInserts.Clear();
                if (changes.Count > 0)
                    q.Owner.SendDelta(q, changes);
            }
        }

        /// <summary>
        /// Applies one row operation that an updateable active query sends with a commit, to the
        /// table whose key the query selects (caller holds Sync, inside a transaction).
        /// </summary>
        public int ApplyRow(ActiveQuery q, byte op, uint rowId, object[] values, List<Action> onCommit)
        {
            if (q.KeyColumns == null)
                throw new DbError(DbError.Make(DbError.Sql, 288), "Query has no primary key");   // QueryNoPrimaryKey
            string table = q.Columns[q.KeyColumns[0]].Table;
            Row row = null;
            string key = null;
            if (op != Msg.RowInserted)
            {
                var found = q.Rows.FirstOrDefault(kv => kv.Value.Id == rowId);
                if (found.Value == null)
                    throw new DbError(DbError.Make(DbError.Sql, 337), "Cannot apply delta: no row " + rowId);   // CannotApplyDelta
                key = found.Key;
                row = found.Value;
            }
            var sql = new StringBuilder();
            var parameters = new List<Param>();
            var given = Enumerable.Range(0, values?.Length ?? 0).Where(i => values[i] != null).ToList();
            foreach (int i in given)
                if (q.Columns[i].Table == null || !string.Equals(q.Columns[i].Table, table, StringComparison.OrdinalIgnoreCase))
                    throw new DbError(DbError.Make(DbError.Sql, 294), "Cannot change expression " + q.Columns[i].Name);   // QueryCannotChangeExpression
            string Name(int i) => "\"" + q.Columns[i].BaseName + "\"";
            string Where() => " WHERE " + string.Join(" AND ", q.KeyColumns.Select(k =>
            {
                parameters.Add(new Param { Name = "k" + k, Value = row.Values[k] is DBNull ? null : row.Values[k] });
                return Name(k) + " = :k" + k;
            }));
            foreach (int i in given)
                parameters.Add(new Param { Name = "v" + i, Value = values[i] is DBNull ? null : values[i] });
            if (op == Msg.RowInserted)
                sql.Append("INSERT INTO \"" + table + "\" (" + string.Join(", ", given.Select(Name)) + ") VALUES ("
                    + string.Join(", ", given.Select(i => ":v" + i)) + ")");
            else if (op == Msg.RowUpdated)
                sql.Append("UPDATE \"" + table + "\" SET " + string.Join(", ", given.Select(i => Name(i) + " = :v" + i)) + Where());
            else
                sql.Append("DELETE FROM \"" + table + "\"" + Where());
            int n;
            try
            {
                n = op == Msg.RowUpdated && given.Count == 0 ? 0 : Run(sql.ToString(), parameters).Affected;
            }
            catch (DbError e) when (e.Message.StartsWith("FOREIGN KEY"))
            {
                throw new DbError(e.Code, "Failed foreign key constraint in direct update");
            }
            // The client already shows its own change: the query's rows follow it silently.
            if (op == Msg.RowInserted)
            {
                object[] full = Enumerable.Range(0, q.Columns.Length).Select(i => values != null && i < values.Length && values[i] != null ? values[i] : DBNull.Value).ToArray();
                onCommit.Add(() => q.PendingInserts[Key(full, q.KeyColumns)] = rowId);
            }
            else if (op == Msg.RowUpdated)
            {
                object[] merged = (object[])row.Values.Clone();
                foreach (int i in given)
                    merged[i] = values[i];
                onCommit.Add(() => { q.Rows.Remove(key); q.Rows[Key(merged, q.KeyColumns)] = new Row { Id = row.Id, Values = merged }; });
            }
            else
                onCommit.Add(() => q.Rows.Remove(key));
            return n;
        }

        #endregion
    }

    internal enum StatementKind { Query, Send, Other }

    /// <summary>The analyzer's SQL turned into SQLite's.</summary>
    internal static class Dialect
    {
        private static readonly Regex Send = new Regex(@"^\s*send\s+'(?:[^']|'')*'\s+to\s+", RegexOptions.IgnoreCase);
        private static readonly Regex DateLiteral = new Regex(@"^'(\d{1,2}-[A-Za-z]{3}-\d{4}(?: \d{1,2}:\d{2}:\d{2}(?:\.\d+)?)?)'$");
        private static readonly Regex TypedParam = new Regex(@":<\w+>(\w+)");
        // The analyzer's SQL has no LIMIT clause: there "limit" names a table or a column (e.g.
        // temperature_program.limit), which SQLite reads only when quoted.
        private static readonly Regex KeywordName = new Regex(@"(?<![\w""])limit(?![\w""])", RegexOptions.IgnoreCase);
        // A number written against the next word ("and id =1order by") is read as two tokens there;
        // SQLite needs the space. An exponent (1e5) stays one number.
        private static readonly Regex NumberThenWord = new Regex(@"(?<![\w.])(\d+(?:\.\d+)?)(?=[A-Za-z_])(?![eE][+-]?\d)");

        public static (string Sql, StatementKind Kind, int Parameters) Translate(string sql)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var kind = StatementKind.Other;
            Match send = Send.Match(sql);
            if (send.Success)
            {
                // 'send <action> to <table> [where ...]' asks the analyzer to act on the rows it
                // finds; here it only finds them.
                sql = "SELECT count(*) FROM " + sql.Substring(send.Length);
                kind = StatementKind.Send;
            }
            else if (Regex.IsMatch(sql, @"^\s*(select|with)\b", RegexOptions.IgnoreCase))
                kind = StatementKind.Query;

            var outSql = new StringBuilder();
            int positional = 0;
            for (int i = 0; i < sql.Length;)
            {
                if (sql[i] == '\'')
                {
                    int j = i + 1;
                    while (j < sql.Length && (sql[j] != '\'' || (j + 1 < sql.Length && sql[j + 1] == '\'')))
                        j += sql[j] == '\'' ? 2 : 1;
                    string literal = sql.Substring(i, Math.Min(j + 1, sql.Length) - i);
                    Match date = DateLiteral.Match(literal);
                    if (date.Success && DateTime.TryParseExact(date.Groups[1].Value, new[] { "d-MMM-yyyy H:mm:ss.FFFFFFF", "d-MMM-yyyy" },
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt))
                        literal = "'" + dt.ToString(Database.DateFormat, CultureInfo.InvariantCulture) + "'";
                    outSql.Append(literal);
                    i = j + 1;
                    continue;
                }
                int k = sql.IndexOf('\'', i);
                string text = sql.Substring(i, (k < 0 ? sql.Length : k) - i);
                text = TypedParam.Replace(text, ":$1");
                text = KeywordName.Replace(text, "\"$0\"");
                text = NumberThenWord.Replace(text, "$1 ");
                text = Regex.Replace(text, @"\?", _ => ":p" + ++positional);
                foreach (Match p in Regex.Matches(text, @"(?<![\w:]):([A-Za-z_]\w*)"))
                    names.Add(p.Groups[1].Value);
                outSql.Append(text);
                i = k < 0 ? sql.Length : k;
            }
            return (outSql.ToString(), kind, names.Count);
        }
    }
}
