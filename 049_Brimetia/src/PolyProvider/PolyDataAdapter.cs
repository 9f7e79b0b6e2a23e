using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Collections;

using System.Data;
using System.Data.Common;

using System.Diagnostics;
using System.Threading;

using Brimetia.Polyhedra;
using Brimetia.PolyAPI;
using System.Runtime.CompilerServices;


namespace Brimetia.PolyProvider
{
    /// <summary>
    /// Polyhedra Data Adapter
    /// </summary>
    [DefaultProperty("SelectCommand")]    
    public class PolyDataAdapter : DbDataAdapter
    {
        //Member variables
        //common
        private PolyConnection m_connection;
        /// <summary>
        /// Holds one statement per filled table; Transaction, Update, FreezeRow and Tidy all walk
        /// this same array, and entries can be null when a table was skipped.
        /// </summary>
        private PolyStatement[] m_statements;
        private PolyQueryMode m_queryMode;
        private DataSet m_dataSet;       

        //Applying deltas
        private ISynchronizeInvoke m_invoker;  //Control to use to invoke delta updating with
        private Hashtable m_queryMap = new Hashtable();   //Map from table name to query string
        private bool m_connectionOpen;
        /// <summary>
        /// Counts deltas begun but not yet ended; the pending list is only announced when this
        /// drops back to zero.
        /// </summary>
        private int m_deltaCount;   //Used to maintain count of triggered deltas
        /// <summary>
        /// Null whenever no active fill is in progress; ApplyDeltas and DeltasWaiting treat null as
        /// nothing waiting.
        /// </summary>
        private List<PolyStatement> m_deltas;     //New deltas

        //For auto invoke
        private int m_threadId;        //Creating thread

        private PolyTransaction m_transaction;   //Used so transaction knows when it completes
        /// <summary>
        /// True only while deltas or an unfreeze are being applied, so readers can tell
        /// server-driven row changes from user edits.
        /// </summary>
        private bool m_applyingDeltas;

        private EventHandler<PolyDeltaAvailableEventargs> m_deltaAvailable;

        private delegate void ApplyDeltaInvoker();


        /// <summary>
        /// Creates an instance of the PolyDataAdapter
        /// </summary>
        public PolyDataAdapter() : base()
        {
            // Every constructor chains here, so the owning thread is always the one that built the
            // adapter.
            m_threadId = Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Creates an instance of the PolyDataAdapter
        /// </summary>
        /// <param name="container"></param>
        public PolyDataAdapter(IContainer container): this()
        {
            container.Add(this);
        }


        /// <summary>
        /// Creates an instance of the Poly Data Adapter with the given pre-initialized Select command
        /// </summary>
        /// <param name="selectCommand">The Select command to use</param>
        public PolyDataAdapter(PolyCommand selectCommand): this()
        {
            SelectCommand = selectCommand;
        }

        /// <summary>
        /// Creates an instance of the Poly Data Adapter
        /// </summary>
        /// <param name="select">Text of query string</param>
        /// <param name="connect">Connection string</param>
        public PolyDataAdapter(string select, string connect)
            : this(select, new PolyConnection(connect))
        {
        }

        /// <summary>
        /// Creates an instance of the Poly Data Adapter
        /// </summary>
        /// <param name="select">Text of query string</param>
        /// <param name="connection">Connected connection object</param>
        public PolyDataAdapter(string select, PolyConnection connection)
            : this()
        {
            m_connection = connection;

            // An empty or null query leaves SelectCommand unset, which makes the adapter build its
            // own queries from the DataSet tables.
            if (select != null && select != string.Empty)
            {
                SelectCommand = connection.CreateCommand() as PolyCommand;

                SelectCommand.CommandText = select;
            }
        }

        /// <summary>
        /// Creates an instance of the Poly Data Adapter
        /// </summary>
        /// <param name="connect">Connection string</param>
        public PolyDataAdapter(string connect)
            : this(new PolyConnection(connect))
        {
        }

        /// <summary>
        /// Creates an instance of the Poly Data Adapter
        /// </summary>
        /// <param name="connection">Connected connection object</param>
        public PolyDataAdapter(PolyConnection connection)
            : this()
        {
            Connection = connection;
        }

        /// <summary>
        /// Provide a connection directly (equivalent to PolyConnection constructor)
        /// </summary>
        /// <remarks>Must not specify select command explicitly</remarks>
        public PolyConnection Connection
        {
            get
            {
                return m_connection;
            }
            set
            {
                // A connection set here would be ignored in favour of the select command's own, so
                // the two are kept exclusive.
                if (SelectCommand != null)
                {
                    throw new PolyProviderException("Only set Connection if not using SelectCommand");
                }

                m_connection = value;
            }
        }

        /// <summary>
        /// Get or set whether to update automatically or always to return active updatable queries.
        /// </summary>
        /// <remarks>Relates to what is called from Fill() function.</remarks>
        public PolyQueryMode QueryMode
        {
            get { return m_queryMode; }
            set
            {
                // Insert alone may stay when switching back to None; any update or delete command
                // blocks every mode change.
                if (UpdateCommand != null || DeleteCommand != null ||
                    (InsertCommand != null && value != PolyQueryMode.None))
                {
                    throw new PolyProviderException("Cannot use active query with Insert/Update/Delete commands");
                }

                if (value != PolyQueryMode.None)
                {
                    //always active if not none
                    value |= PolyQueryMode.Active;

                    if ((value & PolyQueryMode.Updateable) != 0)
                    {
                        //The .NET SqlDataAdapter does this, presumably for its use in updates.
                        MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    }
                }

                m_queryMode = value;
            }
        }

        /// <summary>
        /// Get or set the Select command
        /// </summary>
        public new PolyCommand SelectCommand
        {
            get { return base.SelectCommand as PolyCommand; }
            set { base.SelectCommand = value; }
        }

        /// <summary>
        /// Get or set the Insert command
        /// </summary>
        public new PolyCommand InsertCommand
        {
            get { return base.InsertCommand as PolyCommand; }
            set
            {
                // Active modes manage their own write-back through Update() and transactions, so
                // the standard commands are refused.
                if (value != null && m_queryMode != PolyQueryMode.None)
                {
                    throw new PolyProviderException("Insert command cannot be specified with active queries");
                }

                base.InsertCommand = value;
            }
        }

        /// <summary>
        /// Get or set the Update command
        /// </summary>
        public new PolyCommand UpdateCommand
        {
            get { return base.UpdateCommand as PolyCommand; }
            set 
            {
                if (value != null && m_queryMode != PolyQueryMode.None)
                {
                    throw new PolyProviderException("Update command can't be specified with active queries");
                }

                base.UpdateCommand = value; 
            }
        }

        /// <summary>
        /// Get or set the Delete command
        /// </summary>
        public new PolyCommand DeleteCommand
        {
            get { return base.DeleteCommand as PolyCommand; }
            set
            {
                if (value != null && m_queryMode != PolyQueryMode.None)
                {
                    throw new PolyProviderException("Delete command cannot be specified with active queries");
                }

                base.DeleteCommand = value; 
            }
        }

        /// <summary>
        /// Get the query map for setting of the query string (table name -> query string).  To use this you must not
        /// use a pre-programmed select command.  If no string is found for a table using this map then "Select * from tablename"
        /// is used
        /// </summary>
        /// <remarks>Used only for auto-fill operation (see <see cref="Fill(DataSet)"/>)</remarks>
        public Hashtable QueryMap
        {
            get { return m_queryMap; }
        }

        /// <summary>
        /// Get or set the Invoke control for auto-invoke.  Set this to a control owned 
        /// by the thread that actually updates the data.  When deltas come the invoke
        /// control will be used to call ApplyDeltas, maintaining data/control separation.
        /// </summary>
        /// <remarks>If no control set ApplyDeltas must be called at a safe point</remarks>
        public ISynchronizeInvoke AutoDeltaInvoke
        {
            get { return m_invoker; }
            set { m_invoker = value; }
        }

        public bool ApplyingDeltas
        {
            get {return m_applyingDeltas;}
        }

        /// <summary>
        /// Fill a dataset with one table
        /// </summary>
        /// <param name="dataSet">Dataset to Fill</param>
        /// <returns>Number of records added to first table in DataSet (or -1 if dataset already contains that many)</returns>
        public override int Fill(DataSet dataSet)
        {
            if (Switches.Methods.Enabled) { Trace.WriteLine("PolyDataAdapter.Fill dataset '" + dataSet.DataSetName + "'"); }

            int count = 0;

            // Disposes statements from any earlier fill and closes a connection this adapter
            // opened, so a new fill never stacks live queries.
            Tidy();

            // A plain select with no active mode goes through the base ADO.NET fill and skips all
            // of the live-query setup below.
            if (StandardFill)
            {
                return base.Fill(dataSet);
            }

            if (m_queryMode.HasFlag(PolyQueryMode.Updateable) && 
                MissingSchemaAction != MissingSchemaAction.AddWithKey)
            {
                throw new PolyProviderException("MissingSchemaAction must be AddWithKey for an updateable active query");
            }

            m_dataSet = dataSet;

            if (m_connection == null)
            {
                if (SelectCommand == null || SelectCommand.Connection == null)
                {
                    throw new PolyProviderException("No SelectCommand specified and no Connection specified for auto filling");
                }

                m_connection = SelectCommand.Connection;
            }

            // Must exist before the statements execute, because server deltas may start arriving
            // through EndDelta as soon as a query is live.
            if (m_queryMode.HasFlag(PolyQueryMode.Active))
            {
                m_deltas = new List<PolyStatement>();
            }

            if (m_queryMode.HasFlag(PolyQueryMode.Updateable))
            {
                // Registers with the connection so it can hand transactions to this adapter; Tidy
                // removes it again under the same flag.
                m_connection.AddAdapter(this);
            }

            if (m_connection.State != ConnectionState.Open)
            {
                // Remembers that this adapter opened the connection, so Tidy closes only
                // connections it opened itself.
                m_connectionOpen = true;
                m_connection.Open();
            }

            //Work out to what tables to associate the given results
            string tableName;
            if (ValidSelect)
            {
                tableName = DefaultSourceTableName;
                DataColumnMappingCollection foundMap = null;
                // The default source table name is used as the DataSet table name when looking up
                // a mapping, so a mapping can redirect it to another source table.
                DataTable tm = m_dataSet.Tables[tableName];

                if (tm != null && GetTableMapping(tm, out DataTableMapping map) &&
                        map != null)
                {
                    tableName = map.SourceTable;
                    foundMap = map.ColumnMappings;
                }

                if (tm == null)
                {
                    switch (MissingSchemaAction)
                    {
                        case MissingSchemaAction.AddWithKey:
                        case MissingSchemaAction.Add:
                            tm = m_dataSet.Tables.Add(tableName);
                            break;
                        default:
                            throw new PolyProviderException("Missing table - " + tableName);
                    }
                }

                string query = SelectCommand.CommandText;

                if (SelectCommand.CommandType == CommandType.TableDirect)
                {
                    // TableDirect text is a bare table name, for example "orders" becomes "select
                    // * from orders".
                    query = "select * from " + query;
                }

                PolyStatement stmt = new PolyStatement(this, tm, query,
                                    PolyQueryType.ExecDirect, m_queryMode, foundMap);
                m_statements = new PolyStatement[] { stmt };
                stmt.Execute();

                count = stmt.RowCount;
            }
            else
            {
                // With no select command the DataSet must already name its tables, since each one
                // becomes a query.
                if (m_dataSet.Tables.Count == 0)
                {
                    throw new PolyProviderException("No DataTables defined in DataSet for auto filling");
                }

                m_statements = new PolyStatement[m_dataSet.Tables.Count];

                int index = 0;
                foreach (DataTable tm in m_dataSet.Tables)
                {
                    tableName = tm.TableName;
                    DataColumnMappingCollection foundMap = null;
                    DataTableMapping foundTm = null;

                    if (TableMappings != null)
                    {
                        if (GetTableMapping(tm, out foundTm))
                        {
                            tableName = foundTm.SourceTable;
                            foundMap = foundTm.ColumnMappings;
                        }
                    }

                    string query;

                    // A QueryMap entry keyed by source table name overrides the generated query
                    // for that table.
                    if (m_queryMap.ContainsKey(tableName))
                    {
                        query = (string)m_queryMap[tableName];
                    }
                    else
                    {
                        StringBuilder sql = new StringBuilder("select ");

                        // Known columns are listed by their source names, for example DataSet
                        // columns A and B mapped to x and y give "select x,y from t".
                        if (tm.Columns.Count > 0)
                        {
                            string next = "";
                            foreach (DataColumn col in tm.Columns)
                            {
                                sql.Append(next);

                                string colName = col.ColumnName;

                                if (GetColumnMapping(foundTm, col, out DataColumnMapping colMap) &&
                                    colMap != null)
                                {
                                    colName = colMap.SourceColumn;
                                }

                                sql.Append(colName);
                                next = ",";
                            }
                        }
                        else
                        {
                            if (this.MissingSchemaAction == MissingSchemaAction.Ignore)
                            {
                                // With Ignore and no columns there is nothing to fill, so the
                                // table is skipped and its slot in the statements array stays
                                // null.
                                continue;
                            }

                            sql.Append("*");
                        }

                        sql.Append(" from ");
                        sql.Append(tableName);

                        query = sql.ToString();
                    }

                    PolyStatement stmt =
                            new PolyStatement(this, tm, query,
                                PolyQueryType.ExecDirect, m_queryMode, foundMap);
                    m_statements[index++] = stmt;

                    stmt.Execute();
                    count += stmt.RowCount;
                }
            }

            // Non-active statements have finished once executed, so they and any connection opened
            // here are released at once; active ones stay until Tidy is called.
            if (m_queryMode == PolyQueryMode.None)
            {
                Tidy();
            }

            return count;
        }

        /// <summary>
        /// Fill a single DataTable
        /// </summary>
        /// <param name="table">DataTable to Fill</param>
        /// <returns>Number of records added to DataTable</returns>
        public int Fill(DataTable table)
        {
            if (StandardFill)
            {
                return base.Fill(table);
            }

            // Only non-standard fills reach the array overload, which repeats the same setup as
            // Fill(DataSet) but for the given tables.
            return Fill(new DataTable[] { table });
        }

        /// <summary>
        /// Fill a set of DataTables
        /// </summary>
        /// <param name="tables">the tables to fill</param>
        /// <returns>Number of records added</returns>
        public int Fill(DataTable[] tables)
        {
            if (Switches.Methods.Enabled) { Trace.WriteLine("PolyDataAdapter.Fill DataTable[]"); }

            int count = 0;

            if (tables == null || tables.Length == 0)
            {
                throw new PolyProviderException("No table(s) specified");
            }

            Tidy();

            if ((m_queryMode.HasFlag(PolyQueryMode.Updateable) &&
                MissingSchemaAction != MissingSchemaAction.AddWithKey))
            {
                throw new PolyProviderException("MissingSchemaAction must be AddWithKey for an updateable active query");
            }

            if (m_connection == null)
            {
                if (SelectCommand == null || SelectCommand.Connection == null)
                {
                    throw new PolyProviderException("No SelectCommand specified and no Connection specified for auto filling");
                }

                m_connection = SelectCommand.Connection;
            }

            if (m_queryMode.HasFlag(PolyQueryMode.Active))
            {
                m_deltas = new List<PolyStatement>();
            }

            if (m_queryMode.HasFlag(PolyQueryMode.Updateable))
            {
                m_connection.AddAdapter(this);
            }

            if (m_connection.State != ConnectionState.Open)
            {
                m_connectionOpen = true;
                m_connection.Open();
            }

            if (ValidSelect)
            {
                // A single select command yields a single result set, so it can fill only one
                // table.
                if (tables.Length != 1)
                {
                    throw new PolyProviderException("Only one table allowed if Select Command provided");
                }

                DataColumnMappingCollection colMap = null;

                if (TableMappings != null)
                {
                    if (GetTableMapping(tables[0], out DataTableMapping map) &&
                            map != null)
                    {
                        colMap = map.ColumnMappings;
                    }
                }

                string query = SelectCommand.CommandText;

                if (SelectCommand.CommandType == CommandType.TableDirect)
                {
                    query = "select * from " + query;
                }

                PolyStatement stmt = new PolyStatement(this, tables[0], query,
                        PolyQueryType.ExecDirect, m_queryMode, colMap);

                m_statements = new PolyStatement[] { stmt };

                stmt.Execute();
                count = stmt.RowCount;
            }
            else
            {
                m_statements = new PolyStatement[tables.Length];

                int index = 0;
                foreach (DataTable table in tables)
                {
                    string tableName = table.TableName;
                    DataColumnMappingCollection colMap = null;
                    DataTableMapping map = null;

                    if (this.TableMappings != null)
                    {
                        if (GetTableMapping(table, out map))
                        {
                            tableName = map.SourceTable;
                            colMap = map.ColumnMappings;
                        }
                    }

                    // Unlike Fill(DataSet), QueryMap is not consulted here; the query is always
                    // generated from the columns or "*".
                    StringBuilder sql = new StringBuilder("select ");

                    if (table.Columns.Count > 0)
                    {
                        string next = "";
                        foreach (DataColumn col in table.Columns)
                        {
                            sql.Append(next);

                            string colName = col.ColumnName;

                            if (GetColumnMapping(map, col, out var colMapTemp) &&
                                colMapTemp != null)
                            {
                                colName = colMapTemp.SourceColumn;
                            }

                            sql.Append(colName);
                            next = ",";
                        }
                    }
                    else
                    {
                        if (this.MissingSchemaAction == MissingSchemaAction.Ignore)
                        {
                            // Skipped tables leave a null slot in the statements array.
                            continue;
                        }

                        sql.Append("*");
                    }

                    sql.Append(" from ");
                    sql.Append(tableName);

                    PolyStatement stmt =
                            new PolyStatement(this, table, sql.ToString(),
                                    PolyQueryType.ExecDirect, m_queryMode, colMap);

                    m_statements[index++] = stmt;

                    stmt.Execute();
                    count += stmt.RowCount;
                }
            }

            if (m_queryMode == PolyQueryMode.None)
            {
                Tidy();
            }

            return count;
        }

        /// <summary>
        /// True if the base class fill can be used (not active and a select command given)
        /// </summary>
        private bool StandardFill
        {
            // Standard fill applies only when nothing is live and an explicit query exists.
            get { return m_queryMode == PolyQueryMode.None && ValidSelect; }
        }

        /// <summary>
        /// True if a select command with query text is present
        /// </summary>
        private bool ValidSelect
        {
            get
            {
                return SelectCommand != null && SelectCommand.CommandText != null &&
                    SelectCommand.CommandText != string.Empty;
            }
        }

        /// <summary>
        /// Apply any waiting deltas to the data.  Must be called from the thread that created the adapter.
        /// </summary>
        public void ApplyDeltas()
        {
            if (Thread.CurrentThread.ManagedThreadId != m_threadId)
            {
                throw new PolyProviderException("Must apply deltas from same thread that created adapter");
            }

            PolyStatement[] deltas;

            // Deltas are queued by other threads under the same monitor as BeginDelta, so the list
            // is swapped out under the lock and applied outside it.
            lock (this)
            {
                // Null after Tidy, OnAbort or a non-active fill, so calling this then does
                // nothing.
                if (m_deltas == null)
                {
                    return;
                }

                deltas = m_deltas.ToArray();
                m_deltas.Clear();
            }

            m_applyingDeltas = true;

            bool enforceConstraints = false;
            if (m_dataSet != null)
            {
                enforceConstraints = m_dataSet.EnforceConstraints;
                // Constraints are switched off while applying, so a batch whose rows become
                // consistent only once all are in does not throw halfway through.
                m_dataSet.EnforceConstraints = false;
            }

            foreach (PolyStatement stmt in deltas)
            {
                stmt.ApplyDeltas();
            }

            if (m_dataSet != null)
            {
                // The flag saved earlier is put back afterwards, so a caller who had constraints
                // off keeps them off.
                m_dataSet.EnforceConstraints = enforceConstraints;
            }

            m_applyingDeltas = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Tidy();
            }

            base.Dispose(disposing);
        }

        private void Tidy()
        {
            if (m_statements != null)
            {
                foreach (PolyStatement stmt in m_statements)
                {
                    if (stmt != null)
                    {
                        stmt.Dispose();
                    }
                }

                m_statements = null;
            }

            m_deltas = null;

            // Closed before the connection reference is dropped below, otherwise the close would
            // be lost.
            if (m_connectionOpen)
            {
                m_connection.Close();
                m_connectionOpen = false;
            }

            if (m_connection != null && (m_queryMode & PolyQueryMode.Updateable) != 0)
            {
                m_connection.RemoveAddapter(this);
            }

            // With a select command the connection came from it, so the reference is cleared and
            // picked up again from the command on the next fill.
            if (SelectCommand != null)
            {
                m_connection = null;
            }

            m_dataSet = null;
        }

        private bool GetTableMapping(DataTable table, out DataTableMapping map)
        {
            // Looks up by the DataSet table name; a match yields the source table name and column
            // mappings.
            if (this.TableMappings.IndexOfDataSetTable(table.TableName) != -1)
            {
                map = this.TableMappings.GetByDataSetTable(table.TableName);
                return true;
            }

            map = null;
            return false;
        }

        private bool GetColumnMapping(DataTableMapping tableMap, DataColumn column, out DataColumnMapping map)
        {
            if (tableMap != null && tableMap.ColumnMappings.IndexOfDataSetColumn(column.ColumnName) != -1)
            {
                map = tableMap.ColumnMappings.GetByDataSetColumn(column.ColumnName);
                return true;
            }

            map = null;
            return false;
        }

        internal void BeginDelta()
        {
            if (Switches.Data.TraceVerbose)
            {
                Trace.WriteLine(string.Format("Begin Delta on thread {0}, adapter thread {1}",
                    Thread.CurrentThread.ManagedThreadId, m_threadId));
            }

            // The lock is held from here until EndDelta, so a delta's row changes are not read
            // while being queued; each call must be paired with one EndDelta on the same thread.
            Monitor.Enter(this);
            m_deltaCount++;
        }

        internal void EndDelta(PolyStatement stmt)
        {
            // Runs while the lock from BeginDelta is still held. A delta that ends after Tidy or
            // OnAbort has nothing to join, as in ApplyDeltas.
            if (m_deltas != null)
            {
                m_deltas.Add(stmt);
            }

            bool last = (--m_deltaCount) == 0;

            Monitor.Exit(this);

            if (last)
            {
                // Raised on the delta thread, outside the lock, once the last nested delta has
                // ended.
                OnDeltaAvailable(new PolyDeltaAvailableEventargs(this));

                if (m_invoker != null && m_invoker.InvokeRequired)
                {
                    // Queues ApplyDeltas on the owning thread; if no invoker is set or none is
                    // needed, the caller must call ApplyDeltas itself.
                    m_invoker.BeginInvoke(new ApplyDeltaInvoker(ApplyDeltas), null);
                }
            }
        }

        /// <summary>
        /// Get the number of deltas waiting to be applied
        /// </summary>
        public int DeltasWaiting
        {
            get
            {
                lock (this)
                {
                    return m_deltas != null ? m_deltas.Count : 0;
                }
            }
        }

        /// <summary>
        /// Stop any active queries
        /// </summary>
        public void Cancel()
        {
            Tidy();
        }

        /// <summary>
        /// When set, every current statement joins the transaction, so Update() returns 0 while
        /// this is non-null.
        /// </summary>
        internal PolyTransaction Transaction
        {
            get { return m_transaction; }
            set
            {
                m_transaction = value;

                if (m_statements != null)
                {
                    foreach (PolyStatement stmt in m_statements)
                    {
                        // The value is dereferenced without a null check, so setting null while
                        // statements exist throws.
                        m_transaction.Add(stmt);
                    }
                }
            }
        }

        /// <summary>
        /// Commit changes made to an active updateable query
        /// </summary>
        /// <returns>Number of rows updated</returns>
        public int Update()
        {
            int count = 0;

            if ((m_queryMode & PolyQueryMode.Updateable) == 0)
            {
                throw new PolyProviderException("Must be an Active + Updateable query for this version of Update()");
            }

            if (m_statements == null)
            {
                return 0;
            }

            if (m_transaction != null)
            {
                return 0;
            }

            // Collects all the adapter's statements into one transaction, so their edits are
            // committed together.
            PolyTransaction tran = new PolyTransaction(m_connection, IsolationLevel.Unspecified);

            foreach (PolyStatement stmt in m_statements)
            {
                tran.Add(stmt);
            }

            // Commit blocks until the server replies and throws on error; in that case the
            // transaction is not disposed here.
            tran.Commit();
            count = tran.ActualRowCount;
            tran.Dispose();

            return count;
        }

        internal void TransactionComplete(PolyTransaction tran)
        {
            if (m_transaction == tran)
            {
                m_transaction = null;
            }
        }

        /// <summary>
        /// Stop deltas being applied to the given row
        /// </summary>
        public void FreezeRow(DataRow row)
        {
            if (m_queryMode == PolyQueryMode.None)
            {
                throw new PolyProviderException("Can only freeze rows in an active query");
            }

            // Throws if no fill has run, because the statements array is then null.
            foreach (PolyStatement stmt in m_statements)
            {
                if (stmt.Table == row.Table)
                {
                    stmt.FreezeRow(row);
                    return;
                }
            }

            throw new PolyProviderException("DataRow's table not managed by this adapter");
        }

        /// <summary>
        /// Allow deltas to be applied to the given row again
        /// </summary>
        public void UnfreezeRow(DataRow row)
        {
            if (m_queryMode == PolyQueryMode.None)
            {
                throw new PolyProviderException("Can only unfreeze rows in an active query");
            }

            foreach (PolyStatement stmt in m_statements)
            {
                if (stmt.Table == row.Table)
                {
                    // Flagged as applying deltas, so any changes made while unfreezing count as
                    // server updates.
                    m_applyingDeltas = true;
                    stmt.UnfreezeRow(row, false);
                    m_applyingDeltas = false;
                    return;
                }
            }

            throw new PolyProviderException("DataRow's table not managed by this adapter");
        }

        /// <summary>
        /// Raised when deltas are available to be applied
        /// </summary>
        public event EventHandler<PolyDeltaAvailableEventargs> DeltaAvailable
        {
            // Synchronized on this instance, the same monitor that ApplyDeltas and the delta
            // methods lock, so handlers can be added while deltas arrive.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_deltaAvailable += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_deltaAvailable -= value; }
        }

        protected virtual void OnDeltaAvailable(PolyDeltaAvailableEventargs e)
        {
            // A local copy is taken so a handler removed on another thread does not make the null
            // check stale.
            EventHandler<PolyDeltaAvailableEventargs> handler = m_deltaAvailable;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void OnAbort(uint code, string msg)
        {
            // Called when the server ends the connection: references are dropped without disposing
            // or closing, since the session is already gone.
            m_statements = null;
            m_deltas = null;
            m_connectionOpen = false;

            if (SelectCommand != null)
            {
                m_connection = null;
            }

            m_dataSet = null;
        }
    }
}
