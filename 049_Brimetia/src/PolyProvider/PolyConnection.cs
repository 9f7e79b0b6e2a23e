/*
 * Implements an ADO.NET connection over a PolyClient session. It parses a semicolon-separated
 * connection string, takes a client from PolyClientPool on Open and hands it back on Close, and
 * keeps lists of the commands and data adapters created on it so that a transaction, an abort or a
 * close can reach each of them. Every state change goes through SetState, which raises
 * StateChange. Schema metadata is filled once into a cached DataSet, extended with computed
 * columns and relations, and rebuilt when the client flags it invalid. Most GetSchema collections
 * are filtered from that cache, while the rest are built from constants.
 */
namespace Brimetia.PolyProvider
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Threading;
    using System.Diagnostics;

    /// <summary>
    /// Lifecycle: Closed goes to Connecting and then Open through Open, and back to Closed through
    /// Close or OnAbort with code 0. OnAbort with any other code sets Broken. A Broken connection
    /// must be passed through Close, which only resets it to Closed, before Open will accept it
    /// again.
    /// </summary>
    public class PolyConnection : DbConnection
    {
        /// <summary>
        /// Starts unsignalled; an AutoResetEvent lets one waiter through per Set and then resets
        /// itself. It is only exposed through Sync here and is never waited on or set in this
        /// class.
        /// </summary>
        private AutoResetEvent m_sync = new AutoResetEvent(false);	// general MT sync event
        private ConnectionState m_state;
        /// <summary>
        /// Non-null only between a successful Open and the next Close; ServerVersion, SchemaInvalid
        /// and the open branch of ToString depend on it.
        /// </summary>
        private Brimetia.PolyAPI.PolyClient m_client;
		/// <summary>
		/// Read only by ToString in this class; it is assigned solely through the internal ID
		/// property.
		/// </summary>
		private int m_id;
        /// <summary>
        /// At most one transaction per connection: BeginDbTransaction refuses to start another
        /// while this is set, and TransactionComplete clears it.
        /// </summary>
        private PolyTransaction m_transaction;
        private string m_connectionString;
        private string m_dataService;
        private string m_userId;
        private string m_password;
        private string m_env;
        private int m_rxSize;
        private int m_txSize;
        private int m_timeout;
        /// <summary>
        /// Cached result of GetSchemaDataSet; it is dropped whenever SchemaInvalid is assigned and
        /// rebuilt on the next schema request.
        /// </summary>
        private DataSet m_schema;
        /// <summary>
        /// Commands register themselves through AddCommand and RemoveCommand; Close and the
        /// transaction methods walk this list.
        /// </summary>
        private List<PolyCommand> m_commands = new List<PolyCommand>();
        private List<PolyDataAdapter>m_adapters = new List<PolyDataAdapter>();

        /// <summary>
        /// Leaves the connection string null and the buffer sizes and timeout at 0, because
        /// ParseConnectionString, which supplies the 10000 defaults, has not run yet.
        /// </summary>
        public PolyConnection()
        {
            if (Brimetia.PolyAPI.Switches.Methods.Enabled)
            {
                Trace.WriteLine("Default PolyConnection Created");
            }
        }

        public PolyConnection(string connectString)
        {
            if (Brimetia.PolyAPI.Switches.Methods.Enabled)
            {
                Trace.WriteLine("PolyConnection Created with connection string");
            }

            // The state is still Closed at this point, so the setter's check passes; any parse
            // error from a malformed string escapes from the constructor.
            this.ConnectionString = connectString;
        }

        public PolyConnection(System.ComponentModel.IContainer container)
        {
            // Registers the connection with the container so it is disposed with it; no connection
            // string is set, so the numeric settings stay 0 until one is assigned.
            container.Add(this);
        }

        public override string ToString()
        {
            // An open connection is described through the client's own text plus the id in
            // brackets; any other state, including Broken, prints the class name and id.
            return m_state == ConnectionState.Open ? String.Format("{0} [{1}]", m_client.ToString(), m_id)
                : String.Format("PolyConnection [{0}]", m_id);
        }

        public override void ChangeDatabase(string databaseName)
        {
            // Only one database is exposed, which is also why Database returns an empty string.
            throw new PolyProviderException("Polyhedra does not support multiple databases");
        }

        public override void Close()
        {
            if (Brimetia.PolyAPI.Switches.Methods.Enabled)
            {
                Trace.WriteLine("PolyConnection.Close");
            }

            // Holds the pool lock for the whole teardown, so it cannot interleave with OnAbort or
            // with adapters being added or removed, which take the same lock.
            lock (PolyClientPool.Pool)
            {
                // Closed connections don't need closing
                if (m_state == ConnectionState.Closed)
                {
                    return;
                }

                // broken conections are just put back into the closed state
                if (m_state == ConnectionState.Broken)
                {
                    // A Broken connection only changes state here: its commands are not disposed,
                    // its adapters not cancelled and m_client is not handed to CloseClient.
                    SetState(ConnectionState.Closed);
                    return;
                }

                // first free all command objects, this will generate an Abort and then return the client
                PolyCommand[] cmds = m_commands.ToArray();
                // Iterating a copy lets each Dispose change m_commands without invalidating the
                // enumeration.
                foreach (PolyCommand cmd in cmds)
                {
                    cmd.Dispose();
                }

                // Cancel all adapters
                PolyDataAdapter[] adapters = m_adapters.ToArray();
                foreach (PolyDataAdapter adapter in adapters)
                {
                    // Adapters are cancelled after the commands have been disposed and before the
                    // client goes back to the pool.
                    adapter.Cancel();
                }

                // Clearing m_client afterwards makes ServerVersion return an empty string and
                // SchemaInvalid return false until the next Open.
                PolyClientPool.CloseClient(this, m_client);
                m_client = null;
                SetState(ConnectionState.Closed);
            }
        }

        public override string ConnectionString
        {
            get
            {
                return m_connectionString;
            }

            set
            {
                // Connecting, Open and Broken all refuse a new string, so a Broken connection must
                // be closed first; parsing errors leave the previous settings untouched.
                if (m_state != ConnectionState.Closed)
                {
                    throw new System.InvalidOperationException("Can only set ConnectionString when connection is closed");
                }
                ParseConnectionString(value);
            }
        }

        public override string Database
        {
            get { return "";}
        }

        public override string DataSource
        {
            // Maps a null data service, such as after an empty connection string, to an empty
            // string.
            get { return m_dataService != null ? m_dataService : ""; }
        }

        public override void Open()
        {
            if (Brimetia.PolyAPI.Switches.Methods.Enabled)
            {
                Trace.WriteLine("PolyConnection.Open");
            }

            // Open and Connecting are refused, and so is Broken, so a connection that lost its
            // link needs Close before reopening.
            if (m_state != ConnectionState.Closed)
            {
                throw new PolyProviderException("Can't open a connection unless it is closed to begin with");
            }
            try
            {
                SetState(ConnectionState.Connecting);
                // SetState(Connecting) runs first, so StateChange handlers see Connecting while
                // the pool obtains the client.
                m_client = PolyClientPool.OpenClient(this);
                SetState(ConnectionState.Open);
            }
            catch (Exception ex)
            {
                // Any failure in the pool returns the state to Closed, which raises a second
                // StateChange (Connecting to Closed), so Open can be retried.
                SetState(ConnectionState.Closed);
                throw ex;
            }
        }

        public override string ServerVersion
        {
            get
            {
                // Empty while closed; BuildDataSourceInformation copies this value into both of
                // its version columns.
                return m_client != null ? m_client.ServerVersion : "";
            }
        }

        public override System.Data.ConnectionState State
        {
            get
            {
                return m_state;
            }
        }

        public override int ConnectionTimeout
        {
            get
            {
                // Comes from the "connect timeout" key; it is 0 when that key is absent and 0
                // before any connection string is set.
                return m_timeout;
            }
        }

        protected override DbCommand CreateDbCommand()
        {
            if (Brimetia.PolyAPI.Switches.Methods.Enabled)
            {
                Trace.WriteLine("PolyConnection.CreateCommand");
            }

            // The new command receives this connection; the typed CreateCommand below reaches this
            // through DbConnection.CreateCommand.
            return new PolyCommand(this);
        }

        protected override System.Data.Common.DbTransaction BeginDbTransaction(IsolationLevel level)
        {
            if (Brimetia.PolyAPI.Switches.Methods.Enabled)
            {
                Trace.WriteLine("PolyConnection.BeginTransaction, isolation level " + level.ToString());
            }

            // nested transactions not supported
            if (m_transaction != null)
            {
                throw new PolyProviderException("The current transaction must be completed before a new one can be started");
            }

            // we have to have an open connection to create a transaction
            if (this.State != System.Data.ConnectionState.Open)
            {
                throw new PolyProviderException("Connection must be Open to begin a trransaction");
            }

            // The transaction is created and bound to existing commands and adapters before Begin
            // runs. If Begin throws, the binding is undone and m_transaction is cleared.
            m_transaction = new PolyTransaction(this, level);

            // bind all commands to this transaction already created on this connection
            // if they are created after this point they get the transaction bound to them
            // by the connection as part of creation
            foreach(PolyCommand cmd in m_commands)
            {
                cmd.Transaction = m_transaction;
            }

            // bind all adapters to this transaction
            foreach( PolyDataAdapter adapter in m_adapters )
            {
                adapter.Transaction = m_transaction;
            }

            // finally tell the transaction to actually open itself
            try
            {
                m_transaction.Begin();
            }
            catch
            {
                // Passing the transaction just created satisfies TransactionComplete's identity
                // check, so every command and adapter is told and m_transaction is reset before
                // the exception propagates.
                TransactionComplete(m_transaction);
                throw;
            }

            // The same object stays reachable through the Transaction property until
            // TransactionComplete is called with it.
            return m_transaction;
        }

        protected override void Dispose(bool disposing)
        {
            if (Brimetia.PolyAPI.Switches.Methods.Enabled)
            {
                Trace.WriteLine("PolyConnection.Dispose, disposing = " + disposing);
            }

            // Close runs only on explicit disposal; in finaliser-style disposal no pool or client
            // work is done. A Broken connection counts as not Closed, so Close resets it.
            if (disposing)
            {
                if (m_state != ConnectionState.Closed)
                {
                    Close();
                }
            }

            base.Dispose(disposing);
        }

        internal void AddCommand(PolyCommand cmd)
        {
            // Unlike AddAdapter, this does not take the pool lock, so callers rely on their own
            // ordering with Close.
            m_commands.Add(cmd);
        }

        internal void RemoveCommand(PolyCommand cmd)
        {
            m_commands.Remove(cmd);
        }

        internal void TransactionComplete(PolyTransaction tran)
        {
            // Notifications about any transaction other than the current one are ignored, so a
            // stale or repeated completion cannot clear a newer transaction.
            if (tran != m_transaction)
            {
                return;
            }

            foreach (PolyCommand cmd in m_commands)
            {
                cmd.TransactionComplete(tran);
            }

            foreach (PolyDataAdapter adapter in m_adapters)
            {
                adapter.TransactionComplete(tran);
            }

            // Cleared only after every command and adapter has been notified, so a new
            // BeginTransaction cannot start in the middle of the notification loop.
            m_transaction = null;
        }

        internal AutoResetEvent Sync
        {
            get
            {
                return m_sync;
            }
        }

        internal void AddAdapter(PolyDataAdapter adapter)
        {
            // Taking the pool lock keeps this list consistent with Close and OnAbort, which
            // iterate copies of it under the same lock.
            lock (PolyClientPool.Pool)
            {
                m_adapters.Add(adapter);
            }
        }

        internal void RemoveAddapter(PolyDataAdapter adapter)
        {
            lock (PolyClientPool.Pool)
            {
                m_adapters.Remove(adapter);
            }
        }

        internal void SetState(ConnectionState state)
        {
            // The event is raised even when the old and new states are equal, for example when
            // OnAbort(0) hits an already Closed connection.
            ConnectionState oldState = m_state;
            m_state = state;
            OnStateChange(new StateChangeEventArgs(oldState, state));
        }

        internal int ID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        /// <summary>
        /// Adapters are notified first, under the pool lock, with the same code and message;
        /// afterwards the state is updated. m_client is not cleared here.
        /// </summary>
        internal void OnAbort(uint code, string msg)
        {
            lock (PolyClientPool.Pool)
            {
                PolyDataAdapter[] adapters = m_adapters.ToArray();
                foreach (PolyDataAdapter adapter in adapters)
                {
                    adapter.OnAbort(code, msg);
                }

                // a non-zero code means the connection was lost
                if (code != 0)
                {
                    // With any non-zero code the connection becomes Broken, so Close later resets
                    // it without returning m_client to the pool.
                    SetState(ConnectionState.Broken);
                }
                else
                {
                    SetState(ConnectionState.Closed);
                }
            }
        }

        /// <summary>
        /// Collects every value into locals and assigns the fields only after the whole string has
        /// parsed, so any exception leaves the previous configuration in place. A null or blank
        /// string resets everything to the defaults and leaves the data service null. For "Data
        /// Service=svc;Rx Size=20000" the result is data service "svc", receive size 20000, send
        /// size 10000 and timeout 0.
        /// </summary>
        internal void ParseConnectionString(string connectString)
        {
            string dataService = null;
            string userId = null;
            string password = null;
            string env = null;
            int timeout = 0;
            int rxSize = 10000;
            int txSize = 10000;

            // Only a non-blank string is parsed and checked for a data service; a blank one skips
            // straight to the assignments.
            if (connectString != null && connectString.Trim() != "")
            {
                string[] parts = connectString.Split(';');
                foreach (string part in parts)
                {
                    if (part.Trim() == "")
                    {
                        continue;
                    }

                    // A value that itself contains '=' splits into more than two pieces and is
                    // rejected, as is a piece with no '=' at all.
                    string[] pair = part.Split('=');
                    if (pair.Length != 2)
                    {
                        throw new System.ArgumentException("Parameter '" + part + "' not valid");
                    }

                    // Keys are trimmed and lower-cased, so "USER ID" and " User Id " match the
                    // same case. A key that appears twice keeps its last value.
                    switch (pair[0].Trim().ToLower())
                    {
                        case "data service":
                            dataService = pair[1].Trim();
                            break;
                        case "user id":
                            userId = pair[1].Trim();
                            break;
                        case "password":
                            password = pair[1].Trim();
                            break;
                        case "env":
                            env = pair[1].Trim();
                            break;
                        case "connect timeout":
                            // int.Parse accepts surrounding white space but throws FormatException
                            // on non-numeric text and OverflowException past the Int32 range; no
                            // range check follows, so zero or negative values are stored as given.
                            timeout = int.Parse(pair[1]);
                            break;
                        case "rx size":
                            rxSize = int.Parse(pair[1]);
                            break;
                        case "tx size":
                            txSize = int.Parse(pair[1]);
                            break;
                        default:
                            throw new System.ArgumentException("Parameter '" + pair[0].Trim() + "' not supported");
                    }
                }

                // Only a non-blank connection string must name a data service; a null or blank one
                // passes with dataService null.
                if (dataService == null)
                {
                    throw new System.ArgumentException("'Data Service' parameter must be specified");
                }
            }

            // The raw string is stored unchanged, including any password, and is returned as given
            // by the ConnectionString getter.
            m_connectionString = connectString;
            m_dataService = dataService;
            m_userId = userId;
            m_password = password;
            m_env = env;
            m_timeout = timeout;
            m_rxSize = rxSize;
            m_txSize = txSize;
        }

        /// <summary>
        /// Relies on CreateDbCommand always returning a PolyCommand, so the cast cannot fail here.
        /// </summary>
        public new PolyCommand CreateCommand()
        {
            return (PolyCommand)base.CreateCommand();
        }

        /// <summary>
        /// DbConnection.BeginTransaction() forwards IsolationLevel.Unspecified to
        /// BeginDbTransaction, so all its checks and bindings apply.
        /// </summary>
        public new PolyTransaction BeginTransaction()
        {
            return (PolyTransaction)base.BeginTransaction();
        }

        public new PolyTransaction BeginTransaction(IsolationLevel level)
        {
            return (PolyTransaction)base.BeginTransaction(level);
        }

        public PolyTransaction Transaction
        {
            get
            {
                return m_transaction;
            }
        }

        public string DataService
        {
            get
            {
                return m_dataService;
            }
        }

        public string UserID
        {
            get
            {
                return m_userId;
            }
        }

        public string Password
        {
            get
            {
                return m_password;
            }
        }

        public string Environment
        {
            get
            {
                return m_env;
            }
        }

        /// <summary>
        /// 10000 unless "rx size" was given; 0 before any connection string has been parsed.
        /// </summary>
        public int RxBufferSize
        {
            get
            {
                return m_rxSize;
            }
        }

        public int TxBufferSize
        {
            get
            {
                return m_txSize;
            }
        }

        internal Brimetia.PolyAPI.PolyClient Client
        {
            get
            {
                return m_client;
            }
        }

        internal bool SchemaInvalid
        {
            get
            {
                // Reports false while there is no client, so a closed connection never forces a
                // schema rebuild by itself.
                return m_client != null && m_client.SchemaInvalid;
            }
            set
            {
                if (m_client != null)
                {
                    m_client.SchemaInvalid = value;
                }

                // The cached DataSet is discarded whatever value is assigned, so setting false
                // also forces GetSchemaDataSet to reload it.
                if (m_schema != null)
                {
                    m_schema.Dispose();
                    m_schema = null;
                }
            }
        }

        // ADO.NET 2.0 method of managing schema
        public DataSet GetSchemaDataSet()
        {
            // Rebuilds when nothing is cached or the client reports an invalid schema. The
            // client's flag is not cleared here, so while it stays set, every call reloads the
            // whole schema.
            if (m_schema == null || this.SchemaInvalid)
            {
                if (m_schema != null)
                {
                    m_schema.Dispose();
                }

                m_schema = new DataSet("Schema");
                try
                {
                // The adapter is constructed from this connection alone and is disposed when the
                // using block ends, even if building the schema fails.
                using (PolyDataAdapter da = new PolyDataAdapter(this))
                {
                    // first set up a schema definition
                    // We need to hand-create this since the adapter won't create it properly
                    // from the query.  The data set inherits from the tables tables definition
                    // since it has a PK and an FK column, but in fact they all map to the derived_from
                    // column in the database.
                    DataTable tables = m_schema.Tables.Add("tables");
                    DataTable attrs = m_schema.Tables.Add("attributes");
                    DataTable indexes = m_schema.Tables.Add("indexes");
                    // Predefining these columns fixes their types before Fill, so constraint_type
                    // and type are Int32 and the (int) casts in BuildIndexes and BuildIndexColumns
                    // hold.
                    DataColumn nameCol = indexes.Columns.Add("name", typeof(System.String));
                    nameCol.AllowDBNull = false;
                    nameCol = indexes.Columns.Add("table_name", typeof(System.String));
                    nameCol = indexes.Columns.Add("type", typeof(System.Int32));
                    nameCol = indexes.Columns.Add("is_unique", typeof(System.Boolean));
                    nameCol = indexes.Columns.Add("constraint_type", typeof(System.Int32));
                    nameCol = indexes.Columns.Add("foreign_table", typeof(System.String));
                    DataTable indexattrs = m_schema.Tables.Add("indexattrs");
                    DataTable views = m_schema.Tables.Add("views");

                    // load them into the data set
                    da.Fill(m_schema);

                    // merge extra values into tables table
                    tables.Columns.Add("derivations", typeof(int));
                    // These computed columns are added after Fill, so they start as DBNull in
                    // every row and are filled by the scan below.
                    tables.Columns.Add("columns", typeof(int));
                    tables.Columns.Add("max_ordinal", typeof(int));
                    tables.Columns.Add("isview", typeof(bool));

                    attrs.Columns.Add("ordinal", typeof(int));

                    // Set up primary keys
                    // Note: these are not set automatically by the adapter due to sharing common columns
                    // from multiple tables
                    tables.PrimaryKey = new DataColumn[] { tables.Columns["name"] };
                    // The composite keys allow Rows.Find with an object array, such as (table
                    // name, column name) in BuildColumns or (index, order) in
                    // BuildForeignKeyColumns.
                    attrs.PrimaryKey = new DataColumn[] { attrs.Columns["table_name"], attrs.Columns["name"] };
                    indexes.PrimaryKey = new DataColumn[] { indexes.Columns["name"] };
                    indexattrs.PrimaryKey = new DataColumn[] { indexattrs.Columns["index_name"], indexattrs.Columns["index_order"] };
                    views.PrimaryKey = new DataColumn[] { views.Columns["name"] };

                    // Set up relationships
                    m_schema.Relations.Add("tables_derived_from", tables.Columns["name"], tables.Columns["derived_from"]);
                    // DataRelation adds a unique constraint on each parent column and a foreign
                    // key constraint on the child by default, so data that breaks either makes Add
                    // throw, and the catch below drops the half-built cache.
                    m_schema.Relations.Add("table_pk_index", indexes.Columns["name"], tables.Columns["pk_index"]);
                    m_schema.Relations.Add("attributes_table_name", tables.Columns["name"], attrs.Columns["table_name"]);
                    m_schema.Relations.Add("attributes_type", tables.Columns["name"], attrs.Columns["type"]);
                    m_schema.Relations.Add("indexes_table_name", tables.Columns["name"], indexes.Columns["table_name"]);
                    m_schema.Relations.Add("indexes_foreign_table", tables.Columns["name"], indexes.Columns["foreign_table"]);
                    m_schema.Relations.Add("indexattrs_attr_table", new DataColumn[] { attrs.Columns["table_name"], attrs.Columns["name"] }, 
                        new DataColumn[] { indexattrs.Columns["attr_table"], indexattrs.Columns["attr_name"] });
                    m_schema.Relations.Add("indexattrs_index_name", indexes.Columns["name"], indexattrs.Columns["index_name"]);
                    m_schema.Relations.Add("views_tables", tables.Columns["name"], views.Columns["name"]);

                    // scan schema building extra tables
                    foreach (DataRow tableRow in tables.Rows)
                    {
                        // Counts the tables whose derived_from names this row, that is, its direct
                        // subtypes only.
                        tableRow["derivations"] = tableRow.GetChildRows("tables_derived_from").Length;
                        tableRow["isview"] = false;

                        // Ordinals start from 1 at the most derived level and increase up the tree
                        int colOrdinal = 0;

                        // A parent's max_ordinal must already be set, so a parent row has to
                        // appear earlier in the table than its subtypes; otherwise the (int) cast
                        // meets DBNull.
                        DataRow super = tableRow.GetParentRow("tables_derived_from");
                        if (super != null)
                        {
                            // Example: a base table with three attributes takes ordinals 0, 1 and
                            // 2 and a max_ordinal of 2; a subtype adding two attributes then takes
                            // 3 and 4 with a max_ordinal of 4.
                            colOrdinal = (int)super["max_ordinal"] + 1;
                        }

                        // all the constituent columns are attached to this table too
                        DataRow[] cols = tableRow.GetChildRows("attributes_table_name");
                        tableRow["columns"] = cols.Length;
                        foreach (DataRow attrRow in cols)
                        {
                            attrRow["ordinal"] = colOrdinal++;
                        }

                        // A table with no attributes of its own keeps its parent's max_ordinal, or
                        // gets -1 if it has no parent, since colOrdinal was never advanced.
                        tableRow["max_ordinal"] = colOrdinal - 1;
                    }

                    foreach (DataRow viewRow in views.Rows)
                    {
                        // Every view must have a matching row in tables, because the parent row is
                        // dereferenced without a null check.
                        DataRow table = viewRow.GetParentRow("views_tables");
                        table["isview"] = true;
                    }
                }
                }
                catch
                {
                    // A failed build disposes the partial DataSet and clears the cache, so the
                    // next call starts again from scratch.
                    m_schema.Dispose();
                    m_schema = null;
                    throw;
                }
            }

            // Callers share this cached instance; the Build methods below read it but do not
            // change it.
            return m_schema;
        }

        public override DataTable GetSchema()
        {
            // With no argument, the list of supported collections is returned, as ADO.NET callers
            // expect.
            return GetSchema(DbMetaDataCollectionNames.MetaDataCollections);
        }

        public override DataTable GetSchema(string collectionName)
        {
            return GetSchema(collectionName, null);
        }

        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            // make sure restrictions array contains 5 elements at least
            string[] restrictions = new String[5];
            // Padding to five entries lets each case index restrictions[0..2] without a bounds
            // check; a caller array longer than five makes CopyTo throw ArgumentException.
            if (restrictionValues != null)
            {
                restrictionValues.CopyTo(restrictions, 0);
            }

            // Matching is case-sensitive and exact; a null or unknown name, including "Users"
            // which BuildMetaDataCollections lists, falls to the default branch and throws.
            switch (collectionName)
            {
                case "MetaDataCollections":
                    return BuildMetaDataCollections();
                case "DataSourceInformation":
                    return BuildDataSourceInformation();
                case "DataTypes":
                    return BuildDataTypes();
                case "Restrictions":
                    return BuildRestrictions(restrictions[0]);
                case "ReservedWords":
                    return BuildReservedWords();
                case "Tables":
                    return BuildTables(restrictions[0], restrictions[1]);
                case "Columns":
                    return BuildColumns(restrictions[0], restrictions[1]);
                case "Views":
                    return BuildViews(restrictions[0]);
                case "ViewColumns":
                    return BuildViewColumns(restrictions[0]);
                case "Indexes":
                    return BuildIndexes(restrictions[0], restrictions[1]);
                case "IndexColumns":
                    return BuildIndexColumns(restrictions[0], restrictions[1], restrictions[2]);
                case "ForeignKeys":
                    return BuildForeignKeys(restrictions[0], restrictions[1]);
                case "ForeignKeyColumns":
                    return BuildForeignKeyColumns(restrictions[0], restrictions[1], restrictions[2]);
                default:
                    throw new PolyProviderException("Unrecognised schema collection name");
            }
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted DataTable.Select literal:
            // a'b becomes a''b. A null stays null and formats as an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        private DataTable BuildForeignKeyColumns(string table, string index, string name)
        {
            // Called for its side effect of filling or refreshing m_schema; its return value is
            // not needed.
            GetSchemaDataSet();

            DataTable indexattrs = m_schema.Tables["indexattrs"];
            DataTable tbl = new DataTable("ForeignKeyColumns");

            tbl.Columns.Add("TableName", typeof(System.String));
            tbl.Columns.Add("IndexName", typeof(System.String));
            tbl.Columns.Add("ColumnName", typeof(System.String));
            tbl.Columns.Add("ReferencedTable", typeof(System.String));
            tbl.Columns.Add("ReferencedColumn", typeof(System.String));
            tbl.Columns.Add("Ordinal", typeof(System.Int32));

            DataRow[] rows = null;           
            // The most specific restriction wins: a column name is combined with the index name,
            // then the index alone, then the table; with none given, every index with
            // constraint_type 2 is used.
            if (!String.IsNullOrEmpty(name))
            {
                // The lookup matches the index name and the column name passed as "name".
                rows = indexattrs.Select(String.Format("index_name = '{0}' and attr_name = '{1}'", EscapeFilterValue(index), EscapeFilterValue(name)));
            }
            else if (!String.IsNullOrEmpty(index))
            {
                rows = indexattrs.Select(String.Format("index_name = '{0}'", EscapeFilterValue(index)));
            }
            else if (!String.IsNullOrEmpty(table))
            {
                // Select's parent(relation) syntax reads columns of the owning indexes row, so the
                // table and constraint tests apply to the index rather than to the column entry.
                rows = indexattrs.Select(String.Format("parent(indexattrs_index_name).table_name = '{0}' and parent(indexattrs_index_name).constraint_type = 2", EscapeFilterValue(table)));
            }
            else
            {
                rows = indexattrs.Select("parent(indexattrs_index_name).constraint_type = 2");
            }
 
            if (rows!=null)
            {
                tbl.BeginLoadData();
                foreach (DataRow row in rows)
                {
                    DataRow newrow = tbl.NewRow();
                    // The referenced column is matched by position: each entry (index, order)
                    // pairs with the entry at the same order in the referenced table's primary key
                    // index. For example, order 0 of the foreign key matches order 0 of that key.
                    DataRow index_row = row.GetParentRow("indexattrs_index_name");
                    DataRow foreign_row = index_row.GetParentRow("indexes_foreign_table");
                    DataRow attr_row = indexattrs.Rows.Find(new object[] { foreign_row["pk_index"], row["index_order"] });

                    newrow["TableName"] = index_row["table_name"];
                    newrow["IndexName"] = row["index_name"];
                    newrow["ColumnName"] = row["attr_name"];
                    newrow["ReferencedTable"] = foreign_row["name"];
                    newrow["ReferencedColumn"] = attr_row["attr_name"];
                    newrow["Ordinal"] = row["index_order"];

                    tbl.Rows.Add(newrow);
                }
                // Rows go in as Added and are accepted, so callers get a table with no pending
                // changes.
                tbl.AcceptChanges();
                tbl.EndLoadData();
            }
            return tbl;
        }

        private DataTable BuildForeignKeys(string table, string name)
        {
            GetSchemaDataSet();

            DataTable indexes = m_schema.Tables["indexes"];
            DataTable tbl = new DataTable("ForeignKeys");

            tbl.Columns.Add("TableName", typeof(System.String));
            tbl.Columns.Add("IndexName", typeof(System.String));
            tbl.Columns.Add("ReferencedTable", typeof(System.String));

            DataRow[] rows = null;
            if (!String.IsNullOrEmpty(name))
            {
                // Looked up by the indexes primary key, so an index name returns that index
                // whatever its constraint type.
                DataRow indexRow = indexes.Rows.Find(name);
                if (indexRow!=null)
                {
                    rows = new DataRow[] { indexRow };
                }
            }
            else if (!String.IsNullOrEmpty(table))
            {
                // Only indexes of the given table whose constraint_type is 2, which the constraint
                // names in BuildIndexes label Foreign.
                rows = indexes.Select(String.Format("table_name = '{0}' and constraint_type = 2", EscapeFilterValue(table)));
            }
            else
            {
                rows = indexes.Select("constraint_type = 2");
            }

            if (rows!=null)
            {
                tbl.BeginLoadData();
                foreach (DataRow row in rows)
                {
                    DataRow newrow = tbl.NewRow();
                    newrow["TableName"] = row["table_name"];
                    newrow["IndexName"] = row["name"];
                    newrow["ReferencedTable"] = row["foreign_table"];

                    tbl.Rows.Add(newrow);
                }
                tbl.AcceptChanges();
                tbl.EndLoadData();
            }

            return tbl;
        }

        private DataTable BuildIndexColumns(string table, string index, string name)
        {
            GetSchemaDataSet();

            DataTable indexattrs = m_schema.Tables["indexattrs"];
            DataTable tbl = new DataTable("IndexColumns");

            tbl.Columns.Add("TableName", typeof(System.String));
            tbl.Columns.Add("IndexName", typeof(System.String));
            tbl.Columns.Add("Name", typeof(System.String));
            tbl.Columns.Add("IsPrimary", typeof(System.Boolean));
            tbl.Columns.Add("Ordinal", typeof(System.Int32));

            DataRow[] rows = null;
            if (!String.IsNullOrEmpty(name))
            {
                // With a column name, only the index name and column name filter the rows; the
                // table restriction is ignored.
                rows = indexattrs.Select(String.Format("index_name = '{0}' and attr_name = '{1}'", EscapeFilterValue(index), EscapeFilterValue(name)));
            }
            else if (!String.IsNullOrEmpty(index))
            {
                rows = indexattrs.Select(String.Format("index_name = '{0}'", EscapeFilterValue(index)));
            }
            else if (!String.IsNullOrEmpty(table))
            {
                // With only a table, index columns of every constraint type on that table's
                // indexes are returned, foreign keys included.
                rows = indexattrs.Select(String.Format("parent(indexattrs_index_name).table_name = '{0}'", EscapeFilterValue(table)));
            }
            else
            {
                // With no restriction at all, columns of foreign key indexes (constraint_type 2)
                // are left out.
                rows = indexattrs.Select("parent(indexattrs_index_name).constraint_type <> 2");
            }

            if (rows != null)
            {
                tbl.BeginLoadData();
                foreach (DataRow row in rows)
                {
                    DataRow newrow = tbl.NewRow();
                    newrow["TableName"] = row["attr_table"];
                    newrow["IndexName"] = row["index_name"];
                    newrow["Name"] = row["attr_name"];
                    // constraint_type 1 is the slot labelled "Primary" in BuildIndexes' constraint
                    // array.
                    newrow["IsPrimary"] = (int)row.GetParentRow("indexattrs_index_name")["constraint_type"] == 1;
                    newrow["Ordinal"] = row["index_order"];

                    tbl.Rows.Add(newrow);
                }
                tbl.AcceptChanges();
                tbl.EndLoadData();
            }
            return tbl;
        }

        private DataTable BuildIndexes(string table, string name)
        {
            GetSchemaDataSet();

            DataTable indexes = m_schema.Tables["indexes"];
            DataTable tbl = new DataTable("Indexes");

            // Both arrays are indexed directly by the stored codes: a constraint_type of 0 to 3
            // selects a name from the first array, and a type of 0 to 4 from the second. Any other
            // value throws IndexOutOfRangeException.
            string[] constraint = new string[] { "Unique", "Primary", "Foreign", "NonUnique" };
            string[] type = new string[] { "Surrogate", "Hash", "Array", "PKHash", "Ordered" };

            tbl.Columns.Add("TableName", typeof(System.String));
            tbl.Columns.Add("Name", typeof(System.String));
            tbl.Columns.Add("IsUnique", typeof(System.Boolean));
            tbl.Columns.Add("IsPrimary", typeof(System.Boolean));
            tbl.Columns.Add("Constraint", typeof(System.String));
            tbl.Columns.Add("Type", typeof(System.String));

            DataRow[] rows = null;
            // Here the table restriction takes precedence over the index name, unlike the other
            // index builders, and foreign key indexes are left out in the table and unrestricted
            // branches.
            if (!String.IsNullOrEmpty(table))
            {
                rows = indexes.Select(String.Format("constraint_type <> 2 and table_name = '{0}'", EscapeFilterValue(table)));
            }
            else if (!String.IsNullOrEmpty(name))
            {
                DataRow iRow = indexes.Rows.Find(name);
                if (iRow != null)
                {
                    rows = new DataRow[] { iRow };
                }
            }
            else
            {
                rows = indexes.Select("constraint_type <> 2");
            }

            if (rows != null)
            {
                tbl.BeginLoadData();
                foreach (DataRow row in rows)
                {
                    DataRow newrow = tbl.NewRow();
                    newrow["TableName"] = row["table_name"];
                    newrow["Name"] = row["name"];
                    newrow["IsUnique"] = row["is_unique"];
                    int ctype = (int)row["constraint_type"];
                    newrow["IsPrimary"] = (ctype == 1);
                    // For example, a row with constraint_type 1 and type 2 comes out as "Primary"
                    // with IsPrimary true and type "Array".
                    newrow["Constraint"] = constraint[ctype];
                    newrow["Type"] = type[(int)row["type"]];

                    tbl.Rows.Add(newrow);
                }
                tbl.AcceptChanges();
                tbl.EndLoadData();
            }
            return tbl;
        }

        private DataTable BuildViewColumns(string view)
        {
            GetSchemaDataSet();

            // ViewColumns come from the tables/attributes tables
            DataTable views = m_schema.Tables["views"];                        
            DataTable tblColumns = new DataTable("ViewColumns");
            // A fresh DataTypes table serves as a lookup from type name to .NET type name by its
            // TypeName key.
            DataTable types = BuildDataTypes();

            tblColumns.Columns.Add("ViewName", typeof(System.String));
            tblColumns.Columns.Add("ColumnName", typeof(System.String));
            tblColumns.Columns.Add("DataType", typeof(System.String));
            tblColumns.Columns.Add("SystemType", typeof(System.String));
            tblColumns.Columns.Add("Length", typeof(System.Int32));
            tblColumns.Columns.Add("Nullable", typeof(System.Boolean));
            tblColumns.Columns.Add("Persistent", typeof(System.Boolean));
            tblColumns.Columns.Add("PrimaryKey", typeof(System.Boolean));
            tblColumns.Columns.Add("DefaultValue", typeof(System.String));
            tblColumns.Columns.Add("Local", typeof(System.Boolean));
            tblColumns.Columns.Add("Ordinal", typeof(System.Int32));

            tblColumns.PrimaryKey = new DataColumn[] { tblColumns.Columns["ViewName"], tblColumns.Columns["ColumnName"] };

            tblColumns.BeginLoadData();

            DataRow[] vrows = null;
            if (!String.IsNullOrEmpty(view))
            {
                // An unknown view name leaves vrows null, so an empty table with only the column
                // definitions is returned.
                DataRow vRow = views.Rows.Find(view);
                if (vRow != null)
                {
                    vrows = new DataRow[] { vRow };
                }
            }
            else
            {
                vrows = views.Select();
            }

            if (vrows != null)
            {
                foreach (DataRow vrow in vrows)
                {
                    // Only the columns declared directly on the view's own table row are listed,
                    // without any inherited from a parent table; DefaultValue is never filled and
                    // stays DBNull.
                    DataRow trow = vrow.GetParentRow("views_tables");
                    DataRow[] rows = trow.GetChildRows("attributes_table_name");

                    foreach (DataRow row in rows)
                    {
                        DataRow dest = tblColumns.NewRow();
                        dest["ViewName"] = row["table_name"];
                        dest["ColumnName"] = row["name"];
                        dest["DataType"] = row["type"];
                        // Each attribute's type must name a row in the DataTypes table; otherwise
                        // Find returns null and the indexer throws.
                        dest["SystemType"] = types.Rows.Find(row["type"])["DataType"];
                        dest["Length"] = row["length"];
                        dest["Nullable"] = !((bool)row["not_null"]);
                        dest["Persistent"] = row["persistence"];
                        dest["PrimaryKey"] = row["isprimary"];
                        dest["Local"] = row["islocal"];
                        dest["Ordinal"] = row["ordinal"];

                        tblColumns.Rows.Add(dest);
                    }
                }
            }
            tblColumns.AcceptChanges();
            tblColumns.EndLoadData();

            return tblColumns;
        }

        private DataTable BuildViews(string view)
        {
            GetSchemaDataSet();

            // Views come from the tables/views tables
            DataTable tblViews = m_schema.Tables["views"];            
            DataTable views = new DataTable("Views");

            views.Columns.Add("ViewName", typeof(System.String));
            views.Columns.Add("Owner", typeof(System.String));
            views.Columns.Add("PrimaryKeyIndex", typeof(System.String));
            views.Columns.Add("Query", typeof(System.String));

            views.PrimaryKey = new DataColumn[] { views.Columns["ViewName"] };

            DataRow[] rows = null;
            if (!String.IsNullOrEmpty(view))
            {
                DataRow vrow = tblViews.Rows.Find(view);
                if (vrow != null)
                {
                    rows = new DataRow[] { vrow };
                }
            }
            else
            {
                rows = tblViews.Select();
            }

            if (rows != null)
            {
                views.BeginLoadData();
                foreach (DataRow row in rows)
                {
                    DataRow newrow = views.NewRow();
                    newrow["ViewName"] = row["name"];
                    newrow["Owner"] = row["owner"];
                    newrow["PrimaryKeyIndex"] = row["pk_index"];
                    // The view's defining query text comes from the views table's value column.
                    newrow["Query"] = row["value"];

                    views.Rows.Add(newrow);
                }
                views.AcceptChanges();
                views.EndLoadData();
            }
            return views;
        }

        private DataTable BuildColumns(string table, string column)
        {
            GetSchemaDataSet();

            // Columns come from the tables/attributes tables
            DataTable tables = m_schema.Tables["tables"];
            DataTable attrs = m_schema.Tables["attributes"];

            DataTable types = BuildDataTypes();

            DataTable tblColumns = new DataTable("Columns");

            tblColumns.Columns.Add("TableName", typeof(System.String));
            tblColumns.Columns.Add("ColumnName", typeof(System.String));
            tblColumns.Columns.Add("DataType", typeof(System.String));
            tblColumns.Columns.Add("SystemType", typeof(System.String));
            tblColumns.Columns.Add("Length", typeof(System.Int32));
            tblColumns.Columns.Add("Nullable", typeof(System.Boolean));
            tblColumns.Columns.Add("Hidden", typeof(System.Boolean));
            tblColumns.Columns.Add("Persistent", typeof(System.Boolean));
            tblColumns.Columns.Add("PrimaryKey", typeof(System.Boolean));
            tblColumns.Columns.Add("DefaultValue", typeof(System.String));
            tblColumns.Columns.Add("Local", typeof(System.Boolean));
            tblColumns.Columns.Add("Inherited", typeof(System.Boolean));
            tblColumns.Columns.Add("Ordinal", typeof(System.Int32));
                       
            tblColumns.BeginLoadData();

            // A column lookup needs a table because the search starts at that table and walks up
            // its derived_from chain.
            if (!String.IsNullOrEmpty(column))
            {
                if (String.IsNullOrEmpty(table))
                {
                    throw new ArgumentNullException("You cannot search for a specific column without specifying the table");
                }

                // search for column by name, scan down ascendant tables as well
                DataRow attrRow = null;
                string currTable = table;

                // Example: for table c derived from b derived from a, with column x declared on a,
                // the finds on (c, x) and (b, x) miss, and then (a, x) matches. The row is
                // reported under c, the table requested.
                while (attrRow == null)
                {
                    // search for table in attributes table
                    attrRow = attrs.Rows.Find(new object[] { currTable, column });
                    if (attrRow != null)
                    {
                        // found it, add it to the table
                        LoadColumn(tblColumns, attrRow, false, table, types);
                    }
                    else
                    {
                        // look to super type instead
                        DataRow superrow = tables.Rows.Find(currTable);
                        // The walk stops when the current table is unknown or has depth 0, meaning
                        // it has no parent, and then returns an empty result.
                        if (superrow == null || (int)superrow["depth"] == 0)
                        {
                            break;
                        }
                        currTable = (string)superrow["derived_from"];
                    }
                }
            }
            else if (!String.IsNullOrEmpty(table))
            {
                // search table name
                DataRow tableRow = tables.Rows.Find(table);
                if (tableRow != null)
                {
                    // An unknown table name returns an empty result rather than throwing.
                    LoadColumns(tblColumns, tableRow, false, table, types);
                }
            }
            else
            {
                // return all columns, just scan tables, since not all tables have attrs
                foreach (DataRow tableRow in tables.Rows)
                {
                    // Each table lists its inherited columns as well, so a column declared on a
                    // base table appears once per derived table, under each table's name.
                    LoadColumns(tblColumns, tableRow, false, (string)tableRow["name"], types);
                }
            }
            tblColumns.AcceptChanges();
            tblColumns.EndLoadData();

            return tblColumns;
        }

        void LoadColumns(DataTable tbl, DataRow tableRow, bool inherited, string table, DataTable types)
        {
            // dont include views for the moment - until the open query gets integrated
            if ((int)tableRow["type"] != 0)
            {
                // This early return also applies through the recursion, so a parent of non-zero
                // type contributes no columns.
                return;
            }

            // Recursing before adding its own attributes puts the root table's columns first, then
            // each level down to the requested table; every recursive level is marked inherited.
            if ((int)tableRow["depth"] > 0)
            {
                // select its parents column attributes first
                DataRow parent = tableRow.GetParentRow("tables_derived_from");
                LoadColumns(tbl, parent, true, table, types);
            }

            // tables always inherit the 'virtual' columns          
            DataRow[] attrRows = tableRow.GetChildRows("attributes_table_name");
            // The attributes are added in the child order of the relation, and their Ordinal
            // values come from the scan in GetSchemaDataSet.
            foreach (DataRow attrRow in attrRows)
            {
                LoadColumn(tbl, attrRow, inherited, table, types);
            }
        }

        void LoadColumn(DataTable tbl, DataRow attrRow, bool inherited, string table, DataTable types)
        {
            DataRow dest = tbl.NewRow();

            dest["TableName"] = table;
            dest["ColumnName"] = attrRow["name"];
            dest["DataType"] = attrRow["type"];
            // Array columns are reported as System.Object[] instead of the element type from the
            // DataTypes table.
            if ((bool)attrRow["isarray"])
            {
                dest["SystemType"] = typeof(object[]).ToString();
            }
            else
            {
                dest["SystemType"] = types.Rows.Find(attrRow["type"])["DataType"];
            }

            // DataColumnCollection lookup falls back to a case-insensitive match, so "Length"
            // finds the attributes table's length column.
            dest["Length"] = attrRow["Length"];
            dest["Nullable"] = !((bool)attrRow["not_null"]);
            dest["Hidden"] = attrRow["ishidden"];
            dest["Persistent"] = attrRow["persistence"];
            dest["PrimaryKey"] = attrRow["isprimary"];
            dest["Local"] = attrRow["islocal"];
            // TableName is the table that was asked for, not the one declaring the attribute, so
            // this flag is what tells inherited columns apart.
            dest["Inherited"] = inherited;
            dest["Ordinal"] = attrRow["ordinal"];

            tbl.Rows.Add(dest);
        }

        private DataTable BuildTables(string table, string tableType)
        {
            // The result lives in its own DataSet, separate from the cached schema, so callers can
            // change it without affecting m_schema.
            DataSet ds = new DataSet();
            DataTable tbl = ds.Tables.Add("Tables");

            if (table == null)
            {
                table = "";
            }
            if (tableType == null)
            {
                tableType = "";
            }

            // Define columns
            tbl.Columns.Add("TableName", typeof(System.String));
            tbl.Columns.Add("TableType", typeof(System.String));
            tbl.Columns.Add("IsPersistent", typeof(System.Boolean));
            tbl.Columns.Add("IsLocal", typeof(System.Boolean));
            tbl.Columns.Add("Owner", typeof(System.String));
            tbl.Columns.Add("PrimaryKeyIndex", typeof(System.String));
            tbl.Columns.Add("Depth", typeof(System.Int32));
            tbl.Columns.Add("Extends", typeof(System.String));
            tbl.Columns.Add("Derivations", typeof(System.Int32));

            tbl.PrimaryKey = new DataColumn[] { tbl.Columns["TableName"] };

            // With neither restriction, an empty table is returned without loading the schema at
            // all.
            if (table == "" && tableType == "")
            {
                return tbl;
            }

            // 'tables' and 'attributes' tables
            GetSchemaDataSet();
            DataTable tables = m_schema.Tables["tables"];

            DataRow[] rows = null;
            if (table == "")
            {
                // "*" selects every table row of type 0 that is not a view; any other type value
                // is treated as a table name, and the tables derived directly from it are
                // returned.
                if (tableType == "*")
                {
                    rows = tables.Select("type = 0 and isview = false");
                }
                else
                {
                    DataRow typerow = tables.Rows.Find(tableType);
                    if (typerow != null)
                    {
                        rows = typerow.GetChildRows("tables_derived_from");
                    }
                }
            }
            else
            {
                // A table name restriction takes precedence over the type, and an unknown name
                // yields an empty table.
                DataRow tablerow = tables.Rows.Find(table);
                if (tablerow != null)
                {
                    rows = new DataRow[] { tablerow };
                }
            }

            if (rows == null)
            {
                return tbl;
            }

            tbl.BeginLoadData();
            foreach (DataRow row in rows)
            {
                DataRow dest = tbl.NewRow();
                dest["TableName"] = row["name"];
                // The system flag decides between the two table types reported.
                dest["TableType"] = (bool)row["system"] ? "SYSTEM" : "USER";
                dest["IsPersistent"] = (bool)row["persistence"];
                dest["IsLocal"] = row["islocal"];
                dest["Owner"] = row["owner"];
                dest["PrimaryKeyIndex"] = row["pk_index"];
                dest["Depth"] = row["depth"];
                dest["Extends"] = row["derived_from"];
                dest["Derivations"] = row["derivations"];

                tbl.Rows.Add(dest);
            }
            tbl.AcceptChanges();
            tbl.EndLoadData();

            return tbl;
        }

        private DataTable BuildReservedWords()
        {
            string words = "ADD ALL ALTER AND ANY ARRAY AS ASC " +
                "AUTHORIZATION AVG BEGIN BETWEEN BINARY BOOL BUT " +
                "BY CALL CASCADE CHANGE CHAR CHARACTER CHECK CL " +
                "CLOSE COBOL COMMIT COMPUTED COMPUTING CONTINUE " +
                "COUNT CREATE CURRENT CURSOR DATETIME DEC DECIMAL DECLARE DEFAULT " +
                "DELETE DERIVED DESC DISTINCT DOMAIN DOUBLE DROP END ESCAPE EVERY " +
                "EXEC EXECUTE EXISTS FALSE FETCH FLOAT FOR FOREIGN FORTRAN FOUND " +
                "FROM GO GOTO GRANT GROUP HAVING HIDDEN IN INDEX INDICATOR INSERT INT " +
                "INTEGER INTO IS KEY LANGUAGE LIKE LOAD LOCAL LOGGED LOGGING MAX MIN MODIFY MODULE " +
                "NOT NULL NUMERIC OF OLD ON OPEN OPTION OR ORDER ORDERED PASCAL " +
                "PERSISTENT PLI PRECISION PRIMARY PRIVILEGES PROCEDURE " +
                "PUBLIC PURGING REAL REFERENCES RENAME RESTRICT REVOKE ROLLBACK SAVE " +
                "SCHEMA SECTION SELECT SEND SET SHARED SHUTDOWN SMALLINT SOME SQL SQLCODE SQLERROR " +
                "SUM TABLE TO TRANSIENT TRUE UNION UNIQUE UPDATE USER VALUES VARCHAR VARYING VIEW " +
                "VIRTUAL WHENEVER WHERE WITH WORK";

            DataTable tbl = new DataTable("ReservedWords");
            tbl.Columns.Add("Reserved Word", typeof(System.String));

            // Each literal piece ends with exactly one space, so splitting on a single space
            // yields no empty entries.
            string[] keywords = words.Split(' ');
            foreach (string kw in keywords)
            {
                tbl.Rows.Add(new object[] { kw });
            }

            return tbl;
        }

        private DataTable BuildRestrictions(string colName)
        {
            DataTable tbl = new DataTable("Restrictions");
            // The parameter holds the collection name whose restrictions are wanted; null or empty
            // returns the entries for every collection.
            bool specific = !string.IsNullOrEmpty(colName);

            tbl.Columns.Add("CollectionName", typeof(System.String));
            tbl.Columns.Add("RestrictionName", typeof(System.String));
            tbl.Columns.Add("RestrictionDefault", typeof(System.String));
            tbl.Columns.Add("RestrictionNumber", typeof(System.Int32));
            tbl.Columns.Add("Description", typeof(System.String));

            // Each collection is matched by exact, case-sensitive name; an unknown name gives an
            // empty table.
            if (!specific || colName == "Restrictions")
            {
                tbl.Rows.Add(new object[] { "Restrictions", "Collection Name", DBNull.Value, 0, "One of the names from the MetaDataCollections table" });
            }

            if (!specific || colName == "Tables")
            {
                tbl.Rows.Add(new object[] { "Tables", "Table Name", DBNull.Value, 0, "Table name, null for all" });
                tbl.Rows.Add(new object[] { "Tables", "Collection", DBNull.Value, 1, "'all' (required if table is null)" });
            }

            if (!specific || colName == "Columns")
            {
                tbl.Rows.Add(new object[] { "Columns", "Table Name", DBNull.Value, 0, "Table name, null for all (expensive)" });
                tbl.Rows.Add(new object[] { "Columns", "Column Name", DBNull.Value, 1, "Specific column name, null for all" });
            }

            if (!specific || colName == "Views")
            {
                tbl.Rows.Add(new object[] { "Views", "View Name", DBNull.Value, 0, "View name search string" });
            }

            if (!specific || colName == "ViewColumns")
            {
                tbl.Rows.Add(new object[] { "ViewColumns", "View Name", DBNull.Value, 0, "View name, null for all" });
            }

            if (!specific || colName == "Indexes")
            {
                tbl.Rows.Add(new object[] { "Indexes", "Table Name", DBNull.Value, 0, "Table name to find indexes for" });
                tbl.Rows.Add(new object[] { "Indexes", "Index Name", DBNull.Value, 0, "Specific index name" });
            }

            if (!specific || colName == "IndexColumns")
            {
                tbl.Rows.Add(new object[] { "IndexColumns", "Table Name", DBNull.Value, 0, "Table name to find index columns refering" });
                tbl.Rows.Add(new object[] { "IndexColumns", "Index Name", DBNull.Value, 1, "Index name to find columns for" });
                tbl.Rows.Add(new object[] { "IndexColumns", "Column Name", DBNull.Value, 2, "Specific column" });
            }

            if (!specific || colName == "ForeignKeys")
            {
                tbl.Rows.Add(new object[] { "ForeignKeys", "Table Name", DBNull.Value, 0, "Table name to find indexes for" });
                tbl.Rows.Add(new object[] { "ForeignKeys", "Index Name", DBNull.Value, 0, "Specific index name" });
            }

            if (!specific || colName == "ForeignKeyColumns")
            {
                tbl.Rows.Add(new object[] { "ForeignKeyColumns", "Table Name", DBNull.Value, 0, "Table name to find index columns refering" });
                tbl.Rows.Add(new object[] { "ForeignKeyColumns", "Index Name", DBNull.Value, 1, "Index name to find columns for" });
                tbl.Rows.Add(new object[] { "ForeignKeyColumns", "Column Name", DBNull.Value, 2, "Specific column" });
            }
            return tbl;
        }

        private DataTable BuildDataTypes()
        {
            DataTable tbl = new DataTable("DataTypes");

            // Define columns
            tbl.Columns.Add("TypeName", typeof(System.String));
            tbl.Columns.Add("ProviderDbType", typeof(System.Int32));
            tbl.Columns.Add("ColumnSize", typeof(System.Int64));
            tbl.Columns.Add("CreateFormat", typeof(System.String));
            tbl.Columns.Add("CreateParameters", typeof(System.String));
            tbl.Columns.Add("DataType", typeof(System.String));
            tbl.Columns.Add("IsAutoincrementable", typeof(System.Boolean));
            tbl.Columns.Add("IsBestMatch", typeof(System.Boolean));
            tbl.Columns.Add("IsCaseSensitive", typeof(System.Boolean));
            tbl.Columns.Add("IsFixedLength", typeof(System.Boolean));
            tbl.Columns.Add("IsFixedPrecisionScale", typeof(System.Boolean));
            tbl.Columns.Add("IsLong", typeof(System.Boolean));
            tbl.Columns.Add("IsNullable", typeof(System.Boolean));
            tbl.Columns.Add("IsSearchable", typeof(System.Boolean));
            tbl.Columns.Add("IsSearchableWithLike", typeof(System.Boolean));
            tbl.Columns.Add("IsUnsigned", typeof(System.Boolean));
            tbl.Columns.Add("MaximumScale", typeof(System.Int16));
            tbl.Columns.Add("MinimumScale", typeof(System.Int16));
            tbl.Columns.Add("IsConcurrencyType", typeof(System.Boolean));
            tbl.Columns.Add("IsLiteralsSupported", typeof(System.Boolean));
            tbl.Columns.Add("LiteralPrefix", typeof(System.String));
            tbl.Columns.Add("LitteralSuffix", typeof(System.String));

            tbl.BeginLoadData();

            // Values are positional and must follow the 22 columns defined above in order. The
            // Type value goes into the string DataType column as its full name, for example
            // System.Int32, which the column builders copy into SystemType.
            tbl.Rows.Add(new object[] { "integer", 1, 10, "integer", DBNull.Value, typeof(System.Int32), false, true, false, true, false, false, 
            true, true, false, false, DBNull.Value, DBNull.Value, false, true, DBNull.Value, DBNull.Value });
            tbl.Rows.Add(new object[] { "integer8", 1, 3, "integer8", DBNull.Value, typeof(System.SByte), false, true, false, true, false, false, 
            true, true, false, false, DBNull.Value, DBNull.Value, false, true, DBNull.Value, DBNull.Value });
            tbl.Rows.Add(new object[] { "integer16", 1, 5, "integer16", DBNull.Value, typeof(System.Int16), false, true, false, true, false, false, 
            true, true, false, false, DBNull.Value, DBNull.Value, false, true, DBNull.Value, DBNull.Value });
            tbl.Rows.Add(new object[] { "char", 2, 2147483647, "char", DBNull.Value, typeof(System.String), false, true, false, false, false, false, true, true, 
            true, false, DBNull.Value, DBNull.Value, false, true, DBNull.Value, DBNull.Value });
            tbl.Rows.Add(new object[] { "varchar", 2, 2147483647, "varchar({0})", "width", typeof(System.String), false, false, false, false, false, false, 
            true, true, true, false, DBNull.Value, DBNull.Value, false, true, DBNull.Value, DBNull.Value });
            tbl.Rows.Add(new object[] { "float", 3, 16, "float", DBNull.Value, typeof(System.Double), false, true, false, true, false, false, true, 
            true, false, false, DBNull.Value, DBNull.Value, false, true, DBNull.Value, DBNull.Value });
            tbl.Rows.Add(new object[] { "float32", 3, 7, "float32", DBNull.Value, typeof(System.Single), false, true, false, true, false, false, true, 
            true, false, false, DBNull.Value, DBNull.Value, false, true, DBNull.Value, DBNull.Value });
            tbl.Rows.Add(new object[] { "datetime", 8, 26, "datetime", DBNull.Value, typeof(System.DateTime), false, true, false, true, false, false, 
            true, true, false, false, DBNull.Value, DBNull.Value, false, true, DBNull.Value, DBNull.Value });
            tbl.Rows.Add(new object[] { "bool", 6, 1, "bool", DBNull.Value, typeof(System.Boolean), false, true, false, true, false, false, true, 
            true, false, false, DBNull.Value, DBNull.Value, false, true, DBNull.Value, DBNull.Value });
            tbl.Rows.Add(new object[] { "binary", 7, 2147483647, "binary", DBNull.Value, typeof(System.Byte[]), false, true, false, false, false, false, 
            true, false, false, false, DBNull.Value, DBNull.Value, false, true, "X'", "'" });

            // The key is set after loading, so duplicate type names would fail here; the column
            // builders depend on it for Rows.Find.
            tbl.PrimaryKey = new DataColumn[] { tbl.Columns["TypeName"] };

            tbl.AcceptChanges();
            tbl.EndLoadData();

            return tbl;
        }

        private DataTable BuildDataSourceInformation()
        {
            DataTable tbl = new DataTable("DataSourceInformation");
            tbl.Columns.Add("CompositeIdentifierSeparatorPattern", typeof(System.String));
            tbl.Columns.Add("DataSourceProductName", typeof(System.String));
            tbl.Columns.Add("DataSourceProductVersion", typeof(System.String));
            tbl.Columns.Add("DataSourceProductVersionNormalized", typeof(System.String));
            tbl.Columns.Add("GroupByBehavior", typeof(GroupByBehavior));
            tbl.Columns.Add("IdentifierPattern", typeof(System.String));
            tbl.Columns.Add("IdentifierCase", typeof(IdentifierCase));
            tbl.Columns.Add("OrderByColumnsInSelect", typeof(System.Boolean));
            tbl.Columns.Add("ParameterMarkerFormat", typeof(System.String));
            tbl.Columns.Add("ParameterMarkerPattern", typeof(System.String));
            tbl.Columns.Add("ParameterNameMaxLength", typeof(System.Int32));
            tbl.Columns.Add("ParameterNamePattern", typeof(System.String));
            tbl.Columns.Add("QuotedIdentifierPattern", typeof(System.String));
            tbl.Columns.Add("QuotedIdentifierCase", typeof(IdentifierCase));
            tbl.Columns.Add("StatementSeparatorPattern", typeof(System.String));
            tbl.Columns.Add("StringLiteralPattern", typeof(System.String));
            tbl.Columns.Add("SupportedJoinOperators", typeof(SupportedJoinOperators));

            // A single row; both version fields use ServerVersion, so they are empty while the
            // connection is closed. Parameters use a bare question mark.
            tbl.Rows.Add(new object[] {"\\.", "Polyhedra", ServerVersion, ServerVersion, GroupByBehavior.NotSupported, 
                "[A-Za-z0-9_]", IdentifierCase.Insensitive, false, "?", "?", 0, "", "", IdentifierCase.Insensitive, ";", 
                @"('([^']|'')*')", SupportedJoinOperators.Inner });
            return tbl;

        }

        private DataTable BuildMetaDataCollections()
        {
            DataTable tbl = new DataTable("MetaDataCollections");
            tbl.Columns.Add("CollectionName", typeof(System.String));
            tbl.Columns.Add("NumberOfRestrictions", typeof(System.Int32));
            tbl.Columns.Add("NumberOfIdentifierParts", typeof(System.Int32));

            // The counts of restrictions and identifier parts are fixed constants, not derived
            // from the Build methods.
            tbl.Rows.Add(new object[] { "MetaDataCollections", 0, 1 });
            tbl.Rows.Add(new object[] { "DataSourceInformation", 0, 1 });
            tbl.Rows.Add(new object[] { "DataTypes", 0, 1 });
            tbl.Rows.Add(new object[] { "Restrictions", 1, 1 });
            tbl.Rows.Add(new object[] { "ReservedWords", 0, 1 });
            tbl.Rows.Add(new object[] { "Tables", 2, 1 });
            tbl.Rows.Add(new object[] { "Columns", 2, 1 });
            tbl.Rows.Add(new object[] { "Views", 1, 1 });
            tbl.Rows.Add(new object[] { "ViewColumns", 1, 1 });
            tbl.Rows.Add(new object[] { "Users", 1, 1 });
            tbl.Rows.Add(new object[] { "Indexes", 2, 1 });
            tbl.Rows.Add(new object[] { "IndexColumns", 3, 1 });
            tbl.Rows.Add(new object[] { "ForeignKeys", 2, 1 });
            tbl.Rows.Add(new object[] { "ForeignKeyColumns", 3, 1 });
            return tbl;
        }
    }
}
