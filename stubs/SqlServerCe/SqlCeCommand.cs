// Stand-in for SQL Server Compact 3.5 (see SqlCeConnection.cs): a command runs on the SQLite
// connection, its text translated by Dialect; the parameters are SQLite's.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private SqlCeConnection connection;
        private SqlCeTransaction transaction;

        public override string CommandText { get; set; }

        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }

        /// <summary>
        /// Kept but never read: the text always runs as SQL, so TableDirect does not open a table
        /// by name as it does in SQL Server Compact.
        /// </summary>
        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection { get { return connection; } set { connection = (SqlCeConnection)value; } }

        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

        protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = (SqlCeTransaction)value; } }

        public override void Cancel() { inner.Cancel(); }

        /// <summary>
        /// An empty body here; SQL Server Compact prepares the command on its open connection.
        /// </summary>
        public override void Prepare() { }

        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return new SqlCeDataReader(Bind().ExecuteReader(behavior)); }

        public override int ExecuteNonQuery() { return Bind().ExecuteNonQuery(); }

        public override object ExecuteScalar() { return Bind().ExecuteScalar(); }

        private SqliteCommand Bind()
        {
            inner.Connection = connection.Inner;
            inner.Transaction = transaction == null ? null : transaction.Inner;
            inner.CommandText = Dialect.Translate(inner.Connection, inner.Transaction, CommandText);
            return inner;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
