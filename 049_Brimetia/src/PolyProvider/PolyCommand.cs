namespace Brimetia.PolyProvider
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;
    using Brimetia.PolyAPI;

    /// <summary>
    /// A SQL statement sent directly to the server on a <see cref="PolyConnection"/>. Each
    /// execution is one statement session that is freed again once its result is read.
    /// </summary>
    public class PolyCommand : DbCommand
    {
        private PolyConnection m_connection;
        private PolyTransaction m_transaction;
        private PolyParameterCollection m_parameters = new PolyParameterCollection();
        private string m_commandText;
        private CommandType m_commandType = CommandType.Text;
        private int m_commandTimeout = 30;
        private uint m_maxRows = uint.MaxValue;
        private uint m_maxProcessing;
        private UpdateRowSource m_updatedRowSource = UpdateRowSource.None;
        private bool m_designTimeVisible = true;
        private PolyDataReader m_reader;

        public PolyCommand()
        {
        }

        public PolyCommand(PolyConnection connection)
        {
            Connection = connection;
        }

        public PolyCommand(string sql, PolyConnection connection)
            : this(connection)
        {
            m_commandText = sql;
        }

        public override string CommandText
        {
            get { return m_commandText; }
            set { m_commandText = value; }
        }

        /// <summary>
        /// Seconds to wait for the server's reply before the statement fails.
        /// </summary>
        public override int CommandTimeout
        {
            get { return m_commandTimeout; }
            set { m_commandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return m_commandType; }
            set { m_commandType = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return m_updatedRowSource; }
            set { m_updatedRowSource = value; }
        }

        public override bool DesignTimeVisible
        {
            get { return m_designTimeVisible; }
            set { m_designTimeVisible = value; }
        }

        /// <summary>
        /// Most rows the server returns for the statement.
        /// </summary>
        public uint MaxRows
        {
            get { return m_maxRows; }
            set { m_maxRows = value; }
        }

        /// <summary>
        /// Most rows the server may process for the statement, 0 for no limit.
        /// </summary>
        public uint MaxProcessing
        {
            get { return m_maxProcessing; }
            set { m_maxProcessing = value; }
        }

        /// <summary>
        /// The connection; the command registers with it, so closing the connection disposes it.
        /// A command joins the connection's current transaction.
        /// </summary>
        public new PolyConnection Connection
        {
            get { return m_connection; }
            set
            {
                if (m_connection == value)
                {
                    return;
                }

                if (m_connection != null)
                {
                    m_connection.RemoveCommand(this);
                }

                m_connection = value;
                m_transaction = null;

                if (m_connection != null)
                {
                    m_connection.AddCommand(this);
                    m_transaction = m_connection.Transaction;
                }
            }
        }

        public new PolyTransaction Transaction
        {
            get { return m_transaction; }
            set { m_transaction = value; }
        }

        public new PolyParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            set { Connection = (PolyConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_transaction; }
            set { m_transaction = (PolyTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return m_parameters; }
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new PolyParameter();
        }

        /// <summary>
        /// Runs the statement and returns the number of rows it affected.
        /// </summary>
        public override int ExecuteNonQuery()
        {
            if (Switches.Methods.Enabled)
            {
                Trace.WriteLine("PolyCommand.ExecuteNonQuery");
            }

            using (PolyStatement stmt = Execute())
            {
                return stmt.RowCount;
            }
        }

        /// <summary>
        /// Runs the statement and returns the first column of its first row, or null if there is
        /// no row.
        /// </summary>
        public override object ExecuteScalar()
        {
            if (Switches.Methods.Enabled)
            {
                Trace.WriteLine("PolyCommand.ExecuteScalar");
            }

            using (PolyStatement stmt = Execute())
            {
                PolyDataColumn[] columns = stmt.GetColumns();
                object[] row;
                if (columns == null || !stmt.Data.NextRow(columns.Length, out row))
                {
                    return null;
                }

                return row[0];
            }
        }

        public new PolyDataReader ExecuteReader()
        {
            return (PolyDataReader)base.ExecuteReader();
        }

        public new PolyDataReader ExecuteReader(CommandBehavior behavior)
        {
            return (PolyDataReader)base.ExecuteReader(behavior);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (Switches.Methods.Enabled)
            {
                Trace.WriteLine("PolyCommand.ExecuteReader");
            }

            if (m_reader != null)
            {
                throw new PolyProviderException("The command already has an open DataReader");
            }

            // The statement stays open until the reader is closed.
            m_reader = new PolyDataReader(this, null, Execute());
            return m_reader;
        }

        /// <summary>
        /// Sends the statement and waits for the server's reply. The statement is freed again when
        /// it fails.
        /// </summary>
        private PolyStatement Execute()
        {
            if (m_connection == null || m_connection.State != ConnectionState.Open)
            {
                throw new PolyProviderException("Connection must be open to execute a command");
            }

            string sql = m_commandType == CommandType.TableDirect ? "select * from " + m_commandText : m_commandText;
            PolyStatement stmt = new PolyStatement(this, PolyQueryType.ExecDirect, sql, m_parameters.Count > 0 ? m_parameters : null);
            try
            {
                stmt.Execute();
            }
            catch
            {
                stmt.Dispose();
                throw;
            }

            return stmt;
        }

        internal void ReaderClose()
        {
            m_reader = null;
        }

        internal void TransactionComplete(PolyTransaction tran)
        {
            if (m_transaction == tran)
            {
                m_transaction = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_reader != null)
                {
                    m_reader.Close();
                }

                // The connection stays set, so an adapter can run the command again after
                // closing the connection it opened for a fill.
                if (m_connection != null)
                {
                    m_connection.RemoveCommand(this);
                }
            }

            base.Dispose(disposing);
        }
    }
}
