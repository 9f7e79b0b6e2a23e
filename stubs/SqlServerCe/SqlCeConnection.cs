// Stand-in for SQL Server Compact 3.5, which can not be had here: the provider factory, connection,
// command, transaction and engine that LINQ to SQL uses for .sdf files (it finds the factory under
// the invariant name System.Data.SqlServerCe.3.5, registered in the program's configuration).
// The database is an SQLite file at the path of the connection string's Data Source; the SQL is
// handed on to SQLite after Dialect has translated what SQLite spells otherwise.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        public override DbConnection CreateConnection() { return new SqlCeConnection(); }

        public override DbCommand CreateCommand() { return new SqlCeCommand(); }

        public override DbParameter CreateParameter() { return new SqliteParameter(); }
    }

    public sealed class SqlCeConnection : DbConnection
    {
        internal SqliteConnection Inner { get; private set; }

        public SqlCeConnection() { }

        public SqlCeConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get; set; }

        public override string Database { get { return FileName; } }

        public override string DataSource { get { return FileName; } }

        public override string ServerVersion { get { return "3.5 (SQLite " + SqliteConnection.SQLiteVersion + ")"; } }

        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

        /// <summary>
        /// The Data Source as a path of this system: the program builds it with "\".
        /// </summary>
        internal string FileName
        {
            get { return Setting("Data Source", "").Replace('\\', Path.DirectorySeparatorChar); }
        }

        private string Setting(string key, string fallback)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString ?? "" };
            object value;
            return builder.TryGetValue(key, out value) ? value.ToString() : fallback;
        }

        public override void Open() { Open(true); }

        /// <summary>
        /// A missing file is an error, as with SQL Server Compact; only SqlCeEngine creates one.
        /// Foreign keys are enforced, and a locked file is waited for as long as the connection
        /// string's default lock timeout (ms) says.
        /// </summary>
        internal void Open(bool failIfMissing)
        {
            var builder = new SqliteConnectionStringBuilder { DataSource = FileName, FailIfMissing = failIfMissing };
            Inner = new SqliteConnection(builder.ConnectionString);
            Inner.Open();
            using (var cmd = new SqliteCommand("PRAGMA foreign_keys = ON; PRAGMA busy_timeout = " + int.Parse(Setting("default lock timeout", "2000")), Inner))
                cmd.ExecuteNonQuery();
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (Inner == null)
                return;
            Inner.Dispose();
            Inner = null;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new SqlCeTransaction(this, Inner.BeginTransaction(isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel));
        }

        protected override DbCommand CreateDbCommand() { return new SqlCeCommand { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;

        internal SqliteTransaction Inner { get; private set; }

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit() { Inner.Commit(); }

        public override void Rollback() { Inner.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Creates the database file; LINQ to SQL calls it by name from DataContext.CreateDatabase.
    /// </summary>
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString) { this.connectionString = connectionString; }

        public void CreateDatabase()
        {
            using (var connection = new SqlCeConnection(connectionString))
            {
                if (File.Exists(connection.FileName))
                    throw new IOException("The database file already exists: " + connection.FileName);
                connection.Open(false);
            }
        }

        public void Dispose() { }
    }
}
