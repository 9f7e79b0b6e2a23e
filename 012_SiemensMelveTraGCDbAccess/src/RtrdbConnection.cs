/*
 * Connects to a Polyhedra database server by one of two routes, directly on a database port or
 * through a proxy port of the local broker (PbConnection), and then serves that server's schema
 * and live tables. ConnectAsync queues one or both routes on the thread pool. Each route runs a
 * retrying open loop and a worker that decides, under _syncObj, how its result changes
 * _connectionState, and the first route to open becomes _polyConnection. Connect wraps this in a
 * polling loop, and OnConnectionLost reuses it to reconnect. Schema tables are loaded lazily,
 * cached as XML per DB version and turned into TableInfos, which drive the key lookups and
 * generated select statements. Active tables are tracked in _activeTables so that Close can stop
 * them and a reconnect can restart them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using Brimetia.Polyhedra;
using Brimetia.PolyProvider;

namespace Siemens.MelveTra.GC.DbAccess
{
    /// <summary>
    /// Represents an RTRDB connection.
    /// </summary>
    public class RtrdbConnection : Siemens.MelveTra.GC.DbAccess.Connection
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of this connection with an empty IP address setting.
        /// </summary>
        public RtrdbConnection()
        {
        }

        /// <summary>
        /// Creates an instance of this connection with a specified IP address.
        /// </summary>
        /// <param name="ipAddress">Specifies the IP address of the connection.</param>
        public RtrdbConnection(string ipAddress)
            : base()
        {
            this.IpAddress = ipAddress;
        }

        /// <summary>
        /// Creates an instance of this connection with a specified IP address and a Db port.
        /// </summary>
        /// <param name="ipAddress">Specifies the IP address of the connection.</param>
        /// <param name="dbPort">Specifies the new DB port of the connection.</param>
        public RtrdbConnection(string ipAddress, int dbPort)
            : base()
        {
            this.IpAddress = ipAddress;
            this._port = dbPort;
        }

        /// <summary>
        /// Creates an instance of this connection with a specified IP address, new DB port and a Polyhedra requirement.
        /// </summary>
        /// <param name="ipAddress">Specifies the IP address of the connection.</param>
        /// <param name="dbPort">Specifies the new DB port of the connection.</param>
        /// <param name="pbRequired">Specifies whether a Polyhedra connection is still required. null means pending.</param>
        public RtrdbConnection(string ipAddress, int dbPort, bool? pbRequired)
            : base()
        {
            this.IpAddress = ipAddress;
            this._port = dbPort;
            // The three values of _pbRequired choose the routes in ConnectAsync: false tries only
            // the direct port, true only the broker proxy, and null tries both, giving the direct
            // route a short head start.
            this._pbRequired = pbRequired;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Connect with Ip Address, new Db port and the Polyhedra requirement.
        /// Establishes a connection.
        /// </summary>
        /// <returns>true if the DB connection is established, otherwise false.</returns>
        public bool Connect()
        {
            // After a successful connect the winning worker overwrites _port and _pbRequired with
            // the route that opened, unless it was reconnecting, so a later call to this overload
            // goes straight to that route.
            return this.Connect(this._ipAddress, this._port, this._pbRequired);
        }

        /// <summary>
        /// Connect with an IP Address, a DB port value and a Polyhedra requirement.
        /// Establishes a connection.
        /// </summary>
        /// <param name="ipAddress">Specifies the IP address of the connection.</param>
        /// <param name="dbPort">Specifies DB port. Set to 0 to use the default port.</param>
        /// <param name="pbRequired">Specifies whether a Polyhedra connection is still required. null means pending.</param>
        /// <returns>true if the DB connection is established, otherwise false.</returns>
        public bool Connect(string ipAddress, int dbPort, bool? pbRequired)
        {
            // ConnectAsync may finish the attempt itself, for example with an invalid login, so
            // the state is read only after it returns.
            this.ConnectAsync(ipAddress, dbPort, pbRequired);

            DbConnectionState state = this.DbConnectionState;
            // Only Canceled, TimeOut, InvalidUserOrPassword and Open end the wait. NewDbTimeOut
            // and OldDbTimeOut mark one failed route and keep the loop going until the other route
            // settles; there is no separate overall time limit here.
            while (state != DbConnectionState.Canceled &&
                state != DbConnectionState.TimeOut &&
                state != DbConnectionState.InvalidUserOrPassword &&
                state != DbConnectionState.Open)
            {
                // Keeps the Windows Forms message loop of the calling thread running while it
                // waits in 200 ms steps.
                DoEvents();
                Thread.Sleep(200);
                state = DbConnectionState;
            }

            if (state == DbConnectionState.Open && this.ConnectionLossHandling)
            {
                // Reading system_control creates its active table and hooks the down_date handler
                // that drives the connection check timer; the returned table itself is not needed.
                System.Data.DataTable table = this.system_control;
            }

            return (state == DbConnectionState.Open);
        }

        /// <summary>
        /// Connect with Ip Address, new Db port number and the Polyhedra requirement.
        /// Establishes a connection asynchronously.
        /// </summary>
        public void ConnectAsync()
        {
            ConnectAsync(this._ipAddress, this._port, this._pbRequired);
        }

        /// <summary>
        /// Establish a (mixed) connection.
        /// </summary>
        /// <param name="ipAddress">Specifies the IP address of the connection.</param>
        /// <param name="dbPort">Specifies DB port. Set to 0 to use the default port.</param>
        /// <param name="pbRequired">Specifies whether a Polyhedra connection is still required. null means pending.</param>
        private void ConnectAsync(string ipAddress, int dbPort, bool? pbRequired)
        {
            // During a reconnect from OnConnectionLost, the existing connection object and the
            // active tables must survive so that ReactivateActiveTables can restart them, so Close
            // is skipped. Otherwise any earlier connection is torn down first.
            if (!_isReconnecting)
            {
                this.Close();
            }

            if (this.RequireLogin)
            {
                // User name and password go unchanged into the semicolon-separated connection
                // string built by the two worker methods, so empty values and values with a space
                // or a semicolon are rejected before any attempt is queued. For example, a
                // password "a;b" would otherwise end the password key early.
                if (string.IsNullOrEmpty(this.UserName) ||
                    this.UserName.Contains(" ") || this.UserName.Contains(";") ||
                    string.IsNullOrEmpty(this.Passsword) ||
                    this.Passsword.Contains(" ") || this.Passsword.Contains(";"))
                {
                    this._connectionState = DbConnectionState.InvalidUserOrPassword;
                    // No worker is queued on this path, so Connect's loop ends on
                    // InvalidUserOrPassword.
                    this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);

                    return;
                }
            }

            // The workers read these fields rather than the arguments, so they must be stored
            // before anything is queued.
            this.IpAddress = ipAddress;
            this._port = dbPort;
            this._pbRequired = pbRequired;

            DbConnectionState state = this.DbConnectionState;

            // Runs the direct route for null or false. A dbPort of 0 or below selects
            // TcpPort.DefaultNewDbPort, for example 0 becomes the default while 8001 stays 8001.
            if (this._pbRequired == null || (bool)this._pbRequired == false)
            {
                this._newDbPort = (dbPort > 0) ? dbPort : TcpPort.DefaultNewDbPort;
                // The port travels boxed as the work item state and ConnectNewDbAsync unboxes it.
                System.Threading.ThreadPool.QueueUserWorkItem(ConnectNewDbAsync, this._newDbPort);
            }

            if (this._pbRequired == null)
            {
                state = this.DbConnectionState;
                // With null, the direct route gets up to 10 polls of 100 ms, about one second, to
                // open or be rejected before the broker route is started, so a directly reachable
                // server is used without going through the broker.
                for (int i = 0; i < 10 &&
                    state != DbConnectionState.Open &&
                    state != DbConnectionState.Canceled &&
                    state != DbConnectionState.InvalidUserOrPassword;
                    i++)
                {
                    DoEvents();
                    Thread.Sleep(100);
                    state = this.DbConnectionState;
                }
            }

            state = this.DbConnectionState;
            if (this._pbRequired == null || (bool)this._pbRequired == true)
            {
                // Open, Canceled and InvalidUserOrPassword mean the direct route has already
                // settled the result. Any other state, such as still Closed or NewDbTimeOut, falls
                // to the default case and tries the broker.
                switch (state)
                {
                    case DbConnectionState.Open:
                        break;
                    case DbConnectionState.Canceled:
                        break;
                    case DbConnectionState.InvalidUserOrPassword:
                        break;
                    default:
                        try
                        {
                            // LocalPbConnection creates the broker connection on first use.
                            // PbConnection.Connect("localhost") starts a local pb.exe when no
                            // broker answers and retries until its open timeout, so this call can
                            // block for that long.
                            bool isConnected = this.LocalPbConnection.IsConnected;
                            if (!isConnected)
                            {
                                isConnected = this.LocalPbConnection.Connect("localhost");
                                DoEvents();
                            }

                            if (isConnected)
                            {
                                // The same dbPort argument serves both routes; 0 or below selects
                                // TcpPort.DefaultOldDbPort here instead of the default new port.
                                this._oldDbPort = (dbPort > 0) ? dbPort : TcpPort.DefaultOldDbPort;
                                // GetPbPort searches the broker's proxies table for a row whose
                                // target is this address and port, treating any 127.x address as
                                // localhost, and returns that row's proxy address. A result of -1
                                // means no proxy exists yet.
                                int oldDbPbPort = this.LocalPbConnection.GetPbPort(this._ipAddress, this._oldDbPort);
                                if (oldDbPbPort < 0)
                                {
                                    // AddIpAdressToPb registers a new proxy at one above the
                                    // highest existing proxy address, raised to at least 10000 and
                                    // then passed to TcpPort.GetAvailableTcpPort. For example,
                                    // with proxies at 10001 and 10002 the candidate is 10003.
                                    oldDbPbPort = this.LocalPbConnection.AddIpAdressToPb(this._ipAddress, this._oldDbPort);
                                }

                                // Stores the proxy port on the broker connection object.
                                this.LocalPbConnection.Port = oldDbPbPort;
                                // The broker route always opens localhost on the proxy port and
                                // not _ipAddress, because the broker forwards that port to the
                                // registered target.
                                System.Threading.ThreadPool.QueueUserWorkItem(ConnectOldDbAsync, oldDbPbPort);
                            }
                            else
                            {
                                // The gateway cannot be reached, so its path ends as on its own
                                // timeout: TimeOut if the direct attempt has timed out or only the
                                // gateway was wanted, else OldDbTimeOut while the direct attempt
                                // (state still Closed or Lost) decides.
                                lock (this._syncObj)
                                {
                                    if (this._connectionState == DbConnectionState.NewDbTimeOut || this._pbRequired == true)
                                    {
                                        this._connectionState = DbConnectionState.TimeOut;
                                        this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);
                                    }
                                    else if (this._connectionState == DbConnectionState.Closed || this._connectionState == DbConnectionState.Lost)
                                    {
                                        this._connectionState = DbConnectionState.OldDbTimeOut;
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // The gateway path threw: the direct attempt queued above is stopped,
                            // so it does not go on retrying behind the error.
                            this.CancelConnectAsync();
                            // After cancelling, the original exception still reaches the caller of
                            // ConnectAsync or Connect.
                            throw;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Connect with a dialog window for DB and Polyhedra port numbers configuration.
        /// </summary>
        /// <returns>true if the DB connection is established, otherwise false.</returns>
        public bool ConnectWithConnectionDlg()
        {
            ConnectionDlg connectionDlg = new ConnectionDlg(this);
            // Returns true only when the dialog closes with OK; the dialog receives this
            // connection object itself.
            return connectionDlg.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Returns the folder of the per-user, roaming-and-local configuration file of the
        /// executable, creating the folder if it is missing. GetSchemaDataTable keeps its DbSchema
        /// cache below it.
        /// </summary>
        public static string GetUserConfigPath()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            FileInfo file = new FileInfo(config.FilePath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }

            return file.DirectoryName;
        }

        /// <summary>
        /// Cancel the DB connection establishment.
        /// </summary>
        public void CancelConnectAsync()
        {
            // Only marks the request. The open loops stop retrying at their next failed open once
            // they see CancelPending, and the worker methods turn a CancelPending _connectionState
            // into Canceled and post it.
            this.DbConnectionState = DbConnectionState.CancelPending;
        }

        /// <summary>
        /// Create an active table.
        /// </summary>
        /// <param name="sql">The SQL statement.</param>
        /// <returns>The active data table.</returns>
        public ActiveDataTable CreateActiveTable(string sql)
        {
            // The table name comes from Connection.ExtractTableName and becomes the name of the
            // ActiveDataTable.
            return CreateActiveTable(sql, Connection.ExtractTableName(sql));
        }

        public ActiveDataTable CreateActiveTable(string sql, string tableName)
        {
            ActiveDataTable activeTable = null;

            try
            {
                activeTable = new ActiveDataTable(this, sql, tableName);

                // Add to _dataSet as required for PolySubscribePrepared.
                this._dataSet.Tables.Add(activeTable);
                try
                {
                    activeTable.StartActiveQuery();
                }
                finally
                {
                    // Remove it, also when the query fails, so a later table of the same name can be added, and
                    // because ADO.NET doesn't allow a DataTable be in two DataSet at the same time
                    this._dataSet.Tables.Remove(activeTable);
                }

                // A table is tracked, and so later stopped by Close or restarted after a
                // reconnect, only when StartActiveQuery returned without throwing.
                this._activeTables.Add(activeTable);
            }
            catch (PolyError error)
            {
                // When ProcessPolyError handles the error, it is swallowed and the method returns
                // whatever activeTable holds at that point: null if the constructor threw,
                // otherwise the created but untracked table.
                if (!ProcessPolyError(error))
                {
                    throw;
                }
            }

            return activeTable;
        }

        public ActiveDataTable CreateActiveTable(SqlSelectBuilder builder)
        {
            ActiveDataTable activeTable = null;
            // SqlBuilder.ToString throws when IsValid is false. For a select builder that only
            // requires a non-empty table name, and the builder's own TableName, not one parsed
            // from the SQL, names the table.
            string sql = builder.ToString();
            if (!string.IsNullOrEmpty(sql))
            {
                activeTable = CreateActiveTable(sql, builder.TableName);
            }

            return activeTable;
        }

        /// <summary>
        /// Create a static table.
        /// </summary>
        /// <param name="sqlStr">The SQL statement.</param>
        /// <param name="dataAdapter">The <see cref="Brimetia.PolyProvider.PolyDataAdapter"/> instance.</param>
        /// <returns>The data table.</returns>
        public DataTable CreateActiveTable(string sqlStr, PolyDataAdapter dataAdapter)
        {
            DataTable table = null;

            try
            {
                string tableName = Connection.ExtractTableName(sqlStr);
                // A table name of one character or less yields no table and null is returned.
                // Despite the method name, this fills a plain DataTable once through the adapter
                // and does not subscribe to changes.
                if (tableName.Length > 1)
                {
                    table = new DataTable(tableName);
                    // Each call replaces the SelectCommand of the caller's adapter, so the adapter
                    // keeps pointing at the last statement used here.
                    dataAdapter.SelectCommand = new PolyCommand(sqlStr, this._polyConnection);
                    dataAdapter.Fill(table);
                }
            }
            catch (PolyError error)
            {
                if (!ProcessPolyError(error))
                {
                    throw;
                }
            }

            return table;
        }

        public DataTable GetStaticTableWithAllAttributes(string tableName)
        {
            // The null argument binds to the List<string> overload, which builds an unsorted
            // select of all attributes.
            return this.GetStaticTableWithAllAttributes(tableName, null, true);
        }

        public DataTable GetStaticTableWithAllAttributes(string tableName, bool sortByPrimaryKeys)
        {
            return this.GetStaticTableWithAllAttributes(tableName, sortByPrimaryKeys, true);
        }

        public DataTable GetStaticTableWithAllAttributes(string tableName, bool sortByPrimaryKeys, bool ascending)
        {
            if (sortByPrimaryKeys)
            {
                // Sorting by primary keys uses the keys of the whole derived_from chain, parent
                // keys first, as collected by GetPrimaryKeys.
                return this.GetStaticTableWithAllAttributes(tableName, this.GetPrimaryKeys(tableName), ascending);
            }
            else
            {
                return this.GetStaticTableWithAllAttributes(tableName);
            }
        }

        public DataTable GetStaticTableWithAllAttributes(string tableName, List<string> sortByAttributes)
        {
            return this.GetStaticTableWithAllAttributes(tableName, sortByAttributes, true);
        }

        public DataTable GetStaticTableWithAllAttributes(string tableName, List<string> sortByAttributes, bool ascending)
        {
            string sql = this.GetSelectAllSqlStatement(tableName, sortByAttributes, ascending);
            // The statement lists every attribute from TableInfos, so TableInfos, and through it
            // the schema tables, is built on first use.
            return this.CreateStaticTable(sql, tableName);
        }

        public DataTable GetActiveTableWithAllAttributes(string tableName)
        {
            return this.GetActiveTableWithAllAttributes(tableName, null, true);
        }

        public DataTable GetActiveTableWithAllAttributes(string tableName, bool sortByPrimaryKeys)
        {
            return this.GetActiveTableWithAllAttributes(tableName, sortByPrimaryKeys, true);
        }

        public DataTable GetActiveTableWithAllAttributes(string tableName, bool sortByPrimaryKeys, bool ascending)
        {
            if (sortByPrimaryKeys)
            {
                // Same overload chain as the static variant, but the last overload subscribes to
                // the result as an active table.
                return this.GetActiveTableWithAllAttributes(tableName, this.GetPrimaryKeys(tableName), ascending);
            }
            else
            {
                return this.GetActiveTableWithAllAttributes(tableName);
            }
        }

        public DataTable GetActiveTableWithAllAttributes(string tableName, List<string> sortByAttributes)
        {
            return this.GetActiveTableWithAllAttributes(tableName, sortByAttributes, true);
        }

        public DataTable GetActiveTableWithAllAttributes(string tableName, List<string> sortByAttributes, bool ascending)
        {
            // This overload repeats CreateActiveTable(sql, tableName) inline: the table is added
            // to _dataSet only while StartActiveQuery runs, and it is tracked only on success.
            string sql = this.GetSelectAllSqlStatement(tableName, sortByAttributes, ascending);
            ActiveDataTable activeTable = null;

            try
            {
                activeTable = new ActiveDataTable(this, sql, tableName);

                // Add to _dataSet as required for PolySubscribePrepared.
                this._dataSet.Tables.Add(activeTable);
                try
                {
                    activeTable.StartActiveQuery();
                }
                finally
                {
                    // Remove it, also when the query fails, so a later table of the same name can be added, and
                    // because ADO.NET doesn't allow a DataTable be in two DataSet at the same time
                    this._dataSet.Tables.Remove(activeTable);
                }

                this._activeTables.Add(activeTable);
            }
            catch (PolyError error)
            {
                // A handled PolyError returns null or the untracked table, as in
                // CreateActiveTable.
                if (!ProcessPolyError(error))
                {
                    throw;
                }
            }

            return activeTable;
        }

        /// <summary>
        /// Remove an active table.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        [Obsolete("Please use ActiveDataTable.Dispose() instead.")]
        public void RemoveActiveTable(DataTable dataTable)
        {
            ActiveDataTable activeTable = dataTable as ActiveDataTable;
            // Only removes the table from tracking; the shown code neither stops its query nor
            // disposes it, so Close and reconnects simply no longer touch it.
            if (activeTable != null && this._activeTables.Contains(activeTable))
            {
                this._activeTables.Remove(activeTable);
            }
        }

        /// <summary>
        /// Reactivate all active tables.
        /// </summary>
        public void ReactivateActiveTables()
        {
            // Runs after a successful reconnect from OnConnectionLost, on every table still
            // tracked.
            foreach (ActiveDataTable activeTable in this._activeTables)
            {
                activeTable.ReactivateActiveTable();
            }
        }

        /// <summary>
        /// Check whether a table exists.
        /// </summary>
        /// <param name="tableName">Specifies the DataTable name.</param>
        /// <returns>true if the table exists, otherwise false.</returns>
        public bool TableExist(string tableName)
        {
            // The first call builds TableInfos from the schema tables. The dictionary uses the
            // default comparer, so the name must match the schema's table_name exactly, including
            // case.
            return this.TableInfos.ContainsKey(tableName);
        }

        /// <summary>
        /// Check whether an attribute exists.
        /// </summary>
        /// <param name="tableName">The DataTable name.</param>
        /// <param name="attributeName">The attribute name.</param>
        /// <returns>true if the attribute exists, otherwise false.</returns>
        public bool AttributeExist(string tableName, string attributeName)
        {
            // Looks only in the table's own AttributeInfos and does not walk ParentTable as
            // IsPrimary and IsForeign do.
            return (this.TableInfos.ContainsKey(tableName) &&
                this.TableInfos[tableName].AttributeInfos.ContainsKey(attributeName));
        }

        /// <summary>
        /// Get all attributes of a specified table.
        /// </summary>
        /// <param name="table">Specifies the table name.</param>
        /// <returns>The list of attributes.</returns>
        public List<string> GetAllAttributes(string table)
        {
            List<string> allAttributes = new List<string>();
            // The private overload fills the list recursively, so inherited attributes come first,
            // then the table's own.
            this.GetAllAttributes(table, allAttributes);
            return allAttributes;
        }

        /// <summary>
        /// Get the primary key attributes of a table.
        /// </summary>
        /// <param name="table">Specifies the DataTable name.</param>
        /// <returns>The primary key list.</returns>
        public List<string> GetPrimaryKeys(string table)
        {
            List<string> primaryKeys = new List<string>();
            this.GetPrimaryKeys(table, primaryKeys);
            return primaryKeys;
        }

        /// <summary>
        /// Check whether a table attribute is a primary key.
        /// </summary>
        /// <param name="table">Specifies the table name.</param>
        /// <param name="attribute">Specifies the attribute name.</param>
        /// <returns>true if the attribute name is a primary key name, otherwise false.</returns>
        public bool IsPrimary(string table, string attribute)
        {
            bool bFound = false;
            // A table missing from TableInfos gives false instead of an exception, unlike the
            // private list helpers.
            if (this.TableInfos.ContainsKey(table))
            {
                // The parent is checked first, so an attribute is primary if any table in the
                // derived_from chain declares it. The recursion ends at a table whose ParentTable
                // is empty.
                if (this.TableInfos[table].ParentTable != string.Empty)
                {
                    bFound = this.IsPrimary(this.TableInfos[table].ParentTable, attribute);
                }

                if (!bFound)
                {
                    bFound = this.TableInfos[table].PrimaryKeys.Contains(attribute);
                }
            }

            return bFound;
        }

        /// <summary>
        /// Check whether a table attribute is a foreign key.
        /// </summary>
        /// <param name="table">Specifies the table name.</param>
        /// <param name="attribute">Specifies the attribute name.</param>
        /// <returns>true if the attribute name is a foreign key name, otherwise false.</returns>
        public bool IsForeign(string table, string attribute)
        {
            bool bFound = false;
            if (this.TableInfos.ContainsKey(table))
            {
                if (this.TableInfos[table].ParentTable != string.Empty)
                {
                    bFound = this.IsForeign(this.TableInfos[table].ParentTable, attribute);
                }

                if (!bFound)
                {
                    // Falls back to the table's own foreign relationships only when no ancestor
                    // already matched.
                    bFound = this.TableInfos[table].IsForeignKey(attribute);
                }
            }

            return bFound;
        }

        /// <summary>
        /// Get all foreign keys of a specified table.
        /// </summary>
        /// <param name="table">Specifies the table name.</param>
        /// <returns>The list of foreign keys.</returns>
        public List<string> GetForeignKeys(string table)
        {
            List<string> foreignKeys = new List<string>();
            this.GetForeignKeys(table, foreignKeys);
            return foreignKeys;
        }

        /// <summary>
        /// Get the related table name of a foreign key.
        /// </summary>
        /// <param name="table">Specifies the table name.</param>
        /// <param name="foreignKey">Specifies the foreign key name.</param>
        /// <returns>The foriegn table name.</returns>
        public string GetForeignTableName(string table, string foreignKey)
        {
            // An empty string means not found; an ancestor's match wins over the table's own.
            string foriegnTableName = string.Empty;
            if (this.TableInfos.ContainsKey(table))
            {
                if (this.TableInfos[table].ParentTable != string.Empty)
                {
                    foriegnTableName = this.GetForeignTableName(this.TableInfos[table].ParentTable, foreignKey);
                }

                if (foriegnTableName == string.Empty)
                {
                    foriegnTableName = this.TableInfos[table].GetForeignTableName(foreignKey);
                }
            }

            return foriegnTableName;
        }

        public List<string> GetRelatedForeignKeys(string table, string foreignKey)
        {
            // Here null means not found, whereas GetForeignTableName uses an empty string. A match
            // in an ancestor stops the table's own lookup.
            List<string> relatedForeignKeys = null;
            if (this.TableInfos.ContainsKey(table))
            {
                if (!string.IsNullOrEmpty(this.TableInfos[table].ParentTable))
                {
                    relatedForeignKeys = this.GetRelatedForeignKeys(this.TableInfos[table].ParentTable, foreignKey);
                }

                if (relatedForeignKeys == null)
                {
                    relatedForeignKeys = this.TableInfos[table].GetAssociatedForeignKeys(foreignKey);
                }
            }

            return relatedForeignKeys;
        }

        /// <summary>
        /// Get persistent attributes of a specified table.
        /// </summary>
        /// <param name="table">Specifies the table name.</param>
        /// <returns>The list of persistent attributes.</returns>
        public List<string> GetPersistentAttributes(string table)
        {
            List<string> persistentAttributes = new List<string>();
            // Attributes of ancestors are added first, then those that
            // TableInfo.GetPersistentAttributes reports for the table itself.
            this.GetPersistentAttributes(table, persistentAttributes);
            return persistentAttributes;
        }

        /// <summary>
        /// Update column value of a table.
        /// </summary>
        /// <param name="tableName">Specifies the table name.</param>
        /// <param name="primaryKeyName">Specifies an attribute name.</param>
        /// <param name="primaryKeyValue">Specifies the value of the specified attribute name.</param>
        /// <param name="attributeName">Specifies the column attribute name.</param>
        /// <param name="attributeValue">Specifies the column value of the specified attribute.</param>
        /// <returns>The SQL statement.</returns>
        [Obsolete("Please use SqlBuilder-based ExecuteNonQuery instead.")]
        public string Update(string tableName, string primaryKeyName, object primaryKeyValue, string attributeName, object attributeValue)
        {
            List<KeyValuePair<string, object>> primaryKeys = new List<KeyValuePair<string, object>>(1);
            // Each single name and value pair is wrapped in a one-item list so that every Update
            // overload ends in the list-based overload.
            primaryKeys.Add(new KeyValuePair<string, object>(primaryKeyName, primaryKeyValue));
            List<KeyValuePair<string, object>> attributes = new List<KeyValuePair<string, object>>(1);
            attributes.Add(new KeyValuePair<string, object>(attributeName, attributeValue));

            return this.Update(tableName, primaryKeys, attributes);
        }

        /// <summary>
        /// Update column values of a table.
        /// </summary>
        /// <param name="tableName">Specifies the table name.</param>
        /// <param name="primaryKeys">Specifies the list of primary keys.</param>
        /// <param name="attributeName">Specifies the column attribute name.</param>
        /// <param name="attributeValue">Specifies the column value of the specified attribute.</param>
        /// <returns>The SQL statement.</returns>
        [Obsolete("Please use SqlBuilder-based ExecuteNonQuery instead.")]
        public string Update(string tableName, List<KeyValuePair<string, object>> primaryKeys, string attributeName, object attributeValue)
        {
            List<KeyValuePair<string, object>> attributes = new List<KeyValuePair<string, object>>(1);
            attributes.Add(new KeyValuePair<string, object>(attributeName, attributeValue));

            return this.Update(tableName, primaryKeys, attributes);
        }

        /// <summary>
        /// Update column values of a table.
        /// </summary>
        /// <param name="tableName">Specifies the table name.</param>
        /// <param name="primaryKeyName">Specifies an attribute name.</param>
        /// <param name="primaryKeyValue">Specifies the value of the specified attribute name.</param>
        /// <param name="attributes">Specifies the list of column attributes.</param>
        /// <returns>The SQL statement.</returns>
        [Obsolete("Please use SqlBuilder-based ExecuteNonQuery instead.")]
        public string Update(string tableName, string primaryKeyName, object primaryKeyValue,
            List<KeyValuePair<string, object>> attributes)
        {
            List<KeyValuePair<string, object>> primaryKeys = new List<KeyValuePair<string, object>>(1);
            primaryKeys.Add(new KeyValuePair<string, object>(primaryKeyName, primaryKeyValue));

            return this.Update(tableName, primaryKeys, attributes);
        }

        /// <summary>
        /// Update column values of a table.
        /// </summary>
        /// <param name="tableName">Specifies the table name.</param>
        /// <param name="primaryKeys">Specifies the list of primary keys.</param>
        /// <param name="attributes">Specifies the list of column attributes.</param>
        /// <returns>The SQL statement.</returns>
        [Obsolete("Please use SqlBuilder-based ExecuteNonQuery instead.")]
        public string Update(string tableName, List<KeyValuePair<string, object>> primaryKeys, List<KeyValuePair<string, object>> attributes)
        {
            List<PolyParameter> parameters = new List<PolyParameter>();
            // GetUpdateStatement writes values into the SQL text and adds a PolyParameter for each
            // byte[] value. The statement refers to each such parameter by the placeholder
            // :<binary>name, so the list must go with the statement into ExecuteNonQuery.
            string sqlStr = this.GetUpdateStatement(tableName, primaryKeys, attributes, parameters);

            if (sqlStr != string.Empty)
            {
                this.ExecuteNonQuery(sqlStr, parameters);
            }

            // The generated SQL is returned after execution so callers can log it; an empty
            // statement is returned without being executed.
            return sqlStr;
        }

        /// <summary>
        /// Insert one row of values into a table.
        /// </summary>
        /// <param name="tableName">Specifies the table name.</param>
        /// <param name="primaryKeyName">Specifies an attribute name.</param>
        /// <param name="primaryKeyValue">Specifies the value of the specified attribute name.</param>
        /// <param name="attributeName">Specifies the column attribute name.</param>
        /// <param name="attributeValue">Specifies the column value of the specified attribute.</param>
        /// <returns>The SQL statement.</returns>
        [Obsolete("Please use SqlBuilder-based ExecuteNonQuery instead.")]
        public string Insert(string tableName, string primaryKeyName, object primaryKeyValue, string attributeName, object attributeValue)
        {
            List<KeyValuePair<string, object>> primaryKeys = new List<KeyValuePair<string, object>>(1);
            primaryKeys.Add(new KeyValuePair<string, object>(primaryKeyName, primaryKeyValue));
            List<KeyValuePair<string, object>> attributes = new List<KeyValuePair<string, object>>(1);
            attributes.Add(new KeyValuePair<string, object>(attributeName, attributeValue));

            return this.Insert(tableName, primaryKeys, attributes);
        }

        /// <summary>
        /// Insert one row of values into a table.
        /// </summary>
        /// <param name="tableName">Specifies the table name.</param>
        /// <param name="primaryKeys">Specifies the list of primary key values.</param>
        /// <param name="attributeName">Specifies the column attribute name.</param>
        /// <param name="attributeValue">Specifies the column value of the specified attribute.</param>
        /// <returns>The SQL statement.</returns>
        [Obsolete("Please use SqlBuilder-based ExecuteNonQuery instead.")]
        public string Insert(string tableName, List<KeyValuePair<string, object>> primaryKeys, string attributeName, object attributeValue)
        {
            List<KeyValuePair<string, object>> attributes = new List<KeyValuePair<string, object>>(1);
            attributes.Add(new KeyValuePair<string, object>(attributeName, attributeValue));

            return this.Insert(tableName, primaryKeys, attributes);
        }

        /// <summary>
        /// Insert one row of values into a table.
        /// </summary>
        /// <param name="tableName">Specifies the table name.</param>
        /// <param name="primaryKeyName">Specifies an attribute name.</param>
        /// <param name="primaryKeyValue">Specifies the value of the specified attribute name.</param>
        /// <param name="attributes">Specifies the list of column attributes.</param>
        /// <returns>The SQL statement.</returns>
        [Obsolete("Please use SqlBuilder-based ExecuteNonQuery instead.")]
        public string Insert(string tableName, string primaryKeyName, object primaryKeyValue, List<KeyValuePair<string, object>> attributes)
        {
            List<KeyValuePair<string, object>> primaryKeys = new List<KeyValuePair<string, object>>(1);
            primaryKeys.Add(new KeyValuePair<string, object>(primaryKeyName, primaryKeyValue));

            return this.Insert(tableName, primaryKeys, attributes);
        }

        /// <summary>
        /// Insert one row of values into a table.
        /// </summary>
        /// <param name="tableName">Specifies the table name.</param>
        /// <param name="primaryKeys">Specifies the list of primary keys.</param>
        /// <param name="attributes">Specifies the list of column attributes.</param>
        /// <returns>The SQL statement.</returns>
        [Obsolete("Please use SqlBuilder-based ExecuteNonQuery instead.")]
        public string Insert(string tableName, List<KeyValuePair<string, object>> primaryKeys, List<KeyValuePair<string, object>> attributes)
        {
            List<PolyParameter> parameters = new List<PolyParameter>();
            // Key columns come first, followed by attribute columns, and byte[] values again
            // become parameters.
            string sqlStr = this.GetInsertStatement(tableName, primaryKeys, attributes, parameters);

            if (sqlStr != string.Empty)
            {
                this.ExecuteNonQuery(sqlStr, parameters);
            }

            return sqlStr;
        }

        /// <summary>
        /// Generate a SQL query string to select all attributes from a table.
        /// </summary>
        /// <param name="tableName">Specifies the DataTable name.</param>
        /// <returns>The SQL query string.</returns>
        public string GetSelectAllSqlStatement(string tableName)
        {
            // Builds "select a,b,c from t" with inherited attributes first. Each attribute is
            // followed by a comma and the last comma becomes the space before "from".
            StringBuilder sqlStr = new StringBuilder("select ");
            string comma = ",";
            List<string> allAttributes = this.GetAllAttributes(tableName);
            foreach (string attribute in allAttributes)
            {
                sqlStr.Append(attribute);
                sqlStr.Append(comma);
            }
            // Replace only looks at the last character. With no attributes there is no comma there
            // and the result is "select from t".
            sqlStr.Replace(comma, " ", sqlStr.Length - 1, 1);
            sqlStr.Append("from " + tableName);
            return sqlStr.ToString();
        }

        /// <summary>
        /// Generate a SQL query string to select and arrange all attributes from a table.
        /// </summary>
        /// <param name="tableName">Specifies the DataTable name.</param>
        /// <param name="sortByPrimaryKeys">Specifies whether the primary keys are used for sorting.</param>
        /// <returns>The SQL query string.</returns>
        public string GetSelectAllSqlStatement(string tableName, bool sortByPrimaryKeys)
        {
            return this.GetSelectAllSqlStatement(tableName, sortByPrimaryKeys, true);
        }

        /// <summary>
        /// Generate a SQL query string to select and arrange all attributes from a table.
        /// </summary>
        /// <param name="tableName">Specifies the DataTable name.</param>
        /// <param name="ascending">Specifies whether the primary keys are arranged in an ascending order.</param>
        /// <returns>The SQL query string.</returns>
        public string GetSelectAllSqlStatement(string tableName, bool sortByPrimaryKeys, bool ascending)
        {
            if (sortByPrimaryKeys)
            {
                // Sorting by primary keys passes the full inherited key list; a table without keys
                // falls through to the unsorted statement.
                return this.GetSelectAllSqlStatement(tableName, this.GetPrimaryKeys(tableName), ascending);
            }
            else
            {
                return this.GetSelectAllSqlStatement(tableName);
            }
        }

        /// <summary>
        /// Generate a SQL query string to select and arrange all attributes from a table.
        /// </summary>
        /// <param name="tableName">Specifies the DataTable name.</param>
        /// <param name="sortByAttributes">Specifies the sorting attribute list.</param>
        /// <returns>The SQL query string.</returns>
        public string GetSelectAllSqlStatement(string tableName, List<string> sortByAttributes)
        {
            return this.GetSelectAllSqlStatement(tableName, sortByAttributes, true);
        }

        /// <summary>
        /// Generate a SQL query string to select and arrange all attributes from a table.
        /// </summary>
        /// <param name="tableName">Specifies the DataTable name.</param>
        /// <param name="sortByAttributes">Specifies the sorting attribute list.</param>
        /// <param name="ascending">Specifies whether the sorting attributes are arranged in an ascending order.</param>
        /// <returns>The SQL query string.</returns>
        public string GetSelectAllSqlStatement(string tableName, List<string> sortByAttributes, bool ascending)
        {
            // A null or empty sort list gives the plain statement without an order by clause.
            if (sortByAttributes != null && sortByAttributes.Count > 0)
            {
                StringBuilder selectAllSql = new StringBuilder(this.GetSelectAllSqlStatement(tableName));
                if (sortByAttributes.Count > 0)
                {
                    // The unsorted statement already ends in the table name, and this appends "
                    // order by" after it. For example, table t with attributes a,b sorted by [a]
                    // descending gives "select a,b from t order by a desc".
                    selectAllSql.Append("order by ");

                    for (int i = 0; i < sortByAttributes.Count; i++)
                    {
                        if (i > 0)
                        {
                            selectAllSql.Append(", ");
                        }
                        selectAllSql.Append(sortByAttributes[i]);
                    }

                    // A single direction is appended after the last sort attribute. In SQL it
                    // binds to that attribute only, so [a, b] with ascending false gives "order by
                    // a, b desc".
                    string sortOrder = ascending ? " asc" : " desc";
                    selectAllSql.Append(sortOrder);
                }

                return selectAllSql.ToString();
            }
            else
            {
                return this.GetSelectAllSqlStatement(tableName);
            }
        }

        protected override void OnConnectionLost(object state)
        {
            // The base handling runs first. Reconnecting happens here only when
            // ConnectionLossHandling is set.
            base.OnConnectionLost(state);

            if (this.ConnectionLossHandling)
            {
                if (_polyConnection != null)
                {
                    // The broken connection is closed but kept, since a reconnect with
                    // _isReconnecting set reuses this same object instead of creating a new one.
                    _polyConnection.Close();
                }

                bool reconnect = false;
                // With the dialog enabled, only Yes reconnects, and ticking AutoReconnect turns
                // the dialog off for later losses. Without the dialog, the reconnect always
                // happens.
                if (this.ReconnectionDlgOnReconnect)
                {
                    ReconnectionDlg reconnectionDlg = new ReconnectionDlg(this.IpAddress);
                    if (reconnectionDlg.ShowDialog() == DialogResult.Yes)
                    {
                        this.ReconnectionDlgOnReconnect = !reconnectionDlg.AutoReconnect;
                        reconnect = true;
                    }
                }
                else
                {
                    reconnect = true;
                }

                if (reconnect)
                {
                    // Makes ConnectAsync skip Close and makes both workers reuse _polyConnection
                    // and keep _port and _pbRequired.
                    this._isReconnecting = true;

                    bool connected = false;
                    if (this.ConnectionDlgOnReconnect)
                    {
                        connected = this.ConnectWithConnectionDlg();
                    }
                    else
                    {
                        // Connect blocks this thread in its polling loop until a final state is
                        // reached, pumping messages all the while.
                        connected = this.Connect();
                    }

                    if (connected)
                    {
                        // Active queries are restarted only after a successful reconnect; after a
                        // failure they stay as they were.
                        this.ReactivateActiveTables();
                    }
                }
            }
        }

        /// <summary>
        /// Closes the connection and releases all cached tables.
        /// </summary>
        public override void Close()
        {
            // The order matters: timer and active queries stop first, then the method waits for
            // running open loops before base.Close runs.
            this.StartConnectionCheckTimer(false);
            foreach (ActiveDataTable activeTable in this._activeTables)
            {
                activeTable.StopActiveQuery();
            }

            // Counts OpenNewDbAsync and OpenOldDbAsync loops that are still retrying. Such a loop
            // ends only when its open succeeds or the state reaches one of its stop values, so
            // Close can wait here as long as an attempt keeps retrying.
            while (this._activeAsyncConnectionAttempts > 0)
            {
                Thread.Sleep(200);
            }

            base.Close();

            if (this._localPbConnection != null)
            {
                // Dropping the reference makes LocalPbConnection create a fresh broker connection
                // on next use.
                this._localPbConnection.Close();
                this._localPbConnection = null;
            }

            EventHandler<EventArgs> handler = this.Closed;
            if (handler != null)
            {
                // Subscribers run before the cached tables and schema data below are cleared.
                handler(this, new EventArgs());
            }

            if (this._system_control != null)
            {
                // The handler is detached before the field is cleared below, so a later
                // system_control access can attach it again on a new table.
                this._system_control.ColumnChanged -= new DataColumnChangeEventHandler(_system_control_ColumnChanged);
            }

            // Empty version strings make DbVersion and DbRevision query again after the next
            // connect, which also changes the schema cache file name.
            this._dbVersion = string.Empty;
            this._dbRevision = string.Empty;

            // The loop always takes index 0, so it needs each Dispose to take the table out of
            // _activeTables; otherwise it would not end.
            while (this._activeTables.Count > 0)
            {
                this._activeTables[0].Dispose();
            }

            // Clearing every cache makes each property rebuild its table or schema data from the
            // next connection on first access.
            this._attributes = null;
            this._tables = null;
            this._indexes = null;
            this._indexattrs = null;
            this._tableInfos = null;
            this._system_control = null;
            this._application = null;
            this._app_detector = null;
            this._app_tempctl = null;
            this._app_pressctl = null;
            this._appdo = null;
            this._program = null;
            this._stream = null;
            this._method = null;
            this._sequence = null;
            this._sequence_entry = null;
            this._stream_method = null;
            this._channel = null;
            this._dm_parameter = null;
            this._chromatogram = null;
            this._chromatogram_storage = null;
            this._sim_chrom = null;
            this._result = null;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Only when true does ConnectAsync check UserName and Passsword; otherwise they are put
        /// into the connection strings as they are.
        /// </summary>
        private bool _requireLogin = false;
        /// <summary>
        /// Gets or sets whether login (username and password) is required.
        /// </summary>
        public bool RequireLogin
        {
            get { return this._requireLogin; }
            set
            {
                if (this._requireLogin != value)
                {
                    this._requireLogin = value;
                }
            }
        }

        /// <summary>
        /// Read by OnConnectionLost to decide whether the user is asked before reconnecting.
        /// </summary>
        private bool _reconnectionDlgOnReconnect = true;
        /// <summary>
        /// Gets or sets whether the reconnection dialog box is popped up when the DB is reconnecting.
        /// </summary>
        public bool ReconnectionDlgOnReconnect
        {
            get { return this._reconnectionDlgOnReconnect; }
            set { this._reconnectionDlgOnReconnect = value; }
        }

        /// <summary>
        /// Read by OnConnectionLost to choose between the connection dialog and a plain Connect
        /// when reconnecting.
        /// </summary>
        private bool _connectionDlgOnReconnect = true;
        /// <summary>
        /// Gets or sets whether the connection dialog box is popped up when the DB is reconnecting.
        /// </summary>
        public bool ConnectionDlgOnReconnect
        {
            get { return this._connectionDlgOnReconnect; }
            set { this._connectionDlgOnReconnect = value; }
        }

        private PbConnection _localPbConnection = null;
        /// <summary>
        /// Gets the local Polyhedra connection.
        /// </summary>
        public PbConnection LocalPbConnection
        {
            get
            {
                // The lock makes the check and the creation one step, so only one PbConnection is
                // created while the field is null.
                lock (this._syncObj)
                {
                    if (this._localPbConnection == null)
                    {
                        this._localPbConnection = new PbConnection("localhost");
                    }

                    return this._localPbConnection;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether a Polyhedra connection is needed.
        /// </summary>
        public bool? PbRequired
        {
            get { return this._pbRequired; }
            set { this._pbRequired = value; }
        }

        private string _dbVersion = string.Empty;
        /// <summary>
        /// Gets the DB version.
        /// </summary>
        public string DbVersion
        {
            get
            {
                // An empty string means not yet loaded, and the value is only queried while
                // connected. A null result leaves it empty, so the next read queries again.
                if (this._dbVersion == string.Empty && this.IsConnected)
                {
                    object version = this.ExecuteScalar("select version from system_control");
                    if (version != null)
                    {
                        this._dbVersion = version.ToString();
                    }
                }

                return this._dbVersion;
            }
        }

        private string _dbRevision = string.Empty;
        /// <summary>
        /// Gets the DB revision.
        /// </summary>
        public string DbRevision
        {
            get
            {
                // Follows the same lazy, empty-means-unknown rule as DbVersion.
                if (this._dbRevision == string.Empty && this.IsConnected)
                {
                    object revision = this.ExecuteScalar("select revision from system_control");
                    if (revision != null)
                    {
                        this._dbRevision = revision.ToString();
                    }
                }

                return this._dbRevision;
            }
        }

        private Dictionary<string, TableInfo> _tableInfos = null;
        public Dictionary<string, TableInfo> TableInfos
        {
            get
            {
                if (this._tableInfos == null)
                {
                    // Built once from the four schema tables and kept until Close clears it. Every
                    // key and attribute lookup in this class goes through it.
                    this._tableInfos = this.GetTableInfos();
                }

                return this._tableInfos;
            }
        }

        private DataTable _attributes = null;
        public DataTable attributes
        {
            get
            {
                if (this._attributes == null)
                {
                    // GetSchemaDataTable may return null when there is neither a readable cache
                    // file nor a connection; the null is not cached, so the next access tries
                    // again.
                    this._attributes = this.GetSchemaDataTable("attributes");
                }

                return this._attributes;
            }
        }

        private DataTable _tables = null;
        public DataTable tables
        {
            get
            {
                if (this._tables == null)
                {
                    this._tables = this.GetSchemaDataTable("tables");
                }

                return this._tables;
            }
        }
        
        private DataTable _indexes = null;
        public DataTable indexes
        {
            get
            {
                if (this._indexes == null)
                {
                    this._indexes = this.GetSchemaDataTable("indexes");
                }

                return this._indexes;
            }
        }

        private DataTable _indexattrs = null;
        public DataTable indexattrs
        {
            get
            {
                if (this._indexattrs == null)
                {
                    this._indexattrs = this.GetSchemaDataTable("indexattrs");
                }

                return this._indexattrs;
            }
        }

        private ActiveDataTable _system_control = null;
        public DataTable system_control
        {
            get
            {
                if (this._system_control == null)
                {
                    // Active tables stay subscribed and tracked until Close. Only system_control
                    // gets a handler, which watches down_date.
                    this._system_control = this.CreateActiveTable(this.GetSelectAllSqlStatement("system_control"));
                    this._system_control.ColumnChanged += new DataColumnChangeEventHandler(_system_control_ColumnChanged);
                }

                return this._system_control;
            }
        }

        private ActiveDataTable _application = null;
        public DataTable application
        {
            get
            {
                if (this._application == null)
                {
                    this._application = this.CreateActiveTable(this.GetSelectAllSqlStatement("application"));
                }

                return this._application;
            }
        }

        private ActiveDataTable _app_detector = null;
        public DataTable app_detector
        {
            get
            {
                if (this._app_detector == null)
                {
                    this._app_detector = this.CreateActiveTable(this.GetSelectAllSqlStatement("app_detector"));
                }

                return this._app_detector;
            }
        }

        private ActiveDataTable _app_pressctl = null;
        public DataTable app_pressctl
        {
            get
            {
                if (this._app_pressctl == null)
                {
                    this._app_pressctl = this.CreateActiveTable(this.GetSelectAllSqlStatement("app_pressctl"));
                }

                return this._app_pressctl;
            }
        }

        private ActiveDataTable _app_tempctl = null;
        public DataTable app_tempctl
        {
            get
            {
                if (this._app_tempctl == null)
                {
                    this._app_tempctl = this.CreateActiveTable(this.GetSelectAllSqlStatement("app_tempctl"));
                }

                return this._app_tempctl;
            }
        }
        
        private ActiveDataTable _appdo = null;
        public DataTable appdo
        {
            get
            {
                if (this._appdo == null)
                {
                    this._appdo = this.CreateActiveTable(this.GetSelectAllSqlStatement("appdo"));
                }

                return this._appdo;
            }
        }

        private ActiveDataTable _stream = null;
        public DataTable stream
        {
            get
            {
                if (this._stream == null)
                {
                    this._stream = this.CreateActiveTable(this.GetSelectAllSqlStatement("stream"));
                }

                return this._stream;
            }
        }

        private ActiveDataTable _method = null;
        public DataTable method
        {
            get
            {
                if (this._method == null)
                {
                    this._method = this.CreateActiveTable(this.GetSelectAllSqlStatement("method"));
                }

                return this._method;
            }
        }

        private ActiveDataTable _sequence = null;
        public DataTable sequence
        {
            get
            {
                if (this._sequence == null)
                {
                    this._sequence = this.CreateActiveTable(this.GetSelectAllSqlStatement("sequence"));
                }

                return this._sequence;
            }
        }

        private ActiveDataTable _sequence_entry = null;
        public DataTable sequence_entry
        {
            get
            {
                if (this._sequence_entry == null)
                {
                    this._sequence_entry = this.CreateActiveTable(this.GetSelectAllSqlStatement("sequence_entry"));
                }

                return this._sequence_entry;
            }
        }

        private ActiveDataTable _stream_method = null;
        public DataTable stream_method
        {
            get
            {
                if (this._stream_method == null)
                {
                    this._stream_method = this.CreateActiveTable(this.GetSelectAllSqlStatement("stream_method"));
                }

                return this._stream_method;
            }
        }

        private ActiveDataTable _channel = null;
        public DataTable channel
        {
            get
            {
                if (this._channel == null)
                {
                    this._channel = this.CreateActiveTable(this.GetSelectAllSqlStatement("channel"));
                }

                return this._channel;
            }
        }

        private ActiveDataTable _program = null;
        public DataTable program
        {
            get
            {
                if (this._program == null)
                {
                    this._program = this.CreateActiveTable(this.GetSelectAllSqlStatement("program"));
                }

                return this._program;
            }
        }

        private ActiveDataTable _dm_parameter = null;
        public DataTable dm_parameter
        {
            get
            {
                if (this._dm_parameter == null)
                {
                    // dm_parameter is limited to id and value for ids above 2, ordered by id,
                    // rather than all attributes.
                    this._dm_parameter = this.CreateActiveTable("select id,value from dm_parameter where id > 2 order by id");
                }

                return this._dm_parameter;
            }
        }

        private ActiveDataTable _chromatogram = null;
        public DataTable chromatogram
        {
            get
            {
                if (this._chromatogram == null)
                {
                    // Only the listed chromatogram columns are selected instead of all attributes
                    // of the table.
                    this._chromatogram = this.CreateActiveTable("select application_id,stream_id,channel,cycle_runtime,method_id," +
                        "automvr,autolog,sample_interval,sample_delay,injection_lag,conversion_factor,base_freq," +
                        "x_axis_mult,y_axis_mult,x_axis_title,y_axis_title,point_count,name from chromatogram");
                }

                return this._chromatogram;
            }
        }

        private ActiveDataTable _chromatogram_storage = null;
        public DataTable chromatogram_storage
        {
            get
            {
                if (this._chromatogram_storage == null)
                {
                    // The storage table is likewise limited to an explicit column list.
                    this._chromatogram_storage = this.CreateActiveTable("select application_id,cycle_runtime,channel,stream_id," +
                        "method_id,sample_interval,point_count,sample_delay,x_axis_mult,y_axis_mult," +
                        "x_axis_title,y_axis_title,detr_name from chromatogram_storage");
                }

                return this._chromatogram_storage;
            }
        }

        private ActiveDataTable _sim_chrom = null;
        public DataTable sim_chrom
        {
            get
            {
                if (this._sim_chrom == null)
                {
                    // Only the four listed sim_chrom columns are subscribed.
                    this._sim_chrom = this.CreateActiveTable("select application_id,stream_id,channel,point_count from sim_chrom");
                }

                return this._sim_chrom;
            }
        }

        private ActiveDataTable _result = null;
        public DataTable result
        {
            get
            {
                if (this._result == null)
                {
                    // Like most cached tables, result selects every attribute from the schema,
                    // inherited ones first.
                    this._result = this.CreateActiveTable(this.GetSelectAllSqlStatement("result"));
                }

                return this._result;
            }
        }

        private string _userName = string.Empty;
        /// <summary>
        /// Used in both connection strings; ConnectAsync rejects spaces and semicolons only when
        /// RequireLogin is set.
        /// </summary>
        public string UserName { get { return this._userName; } set { this._userName = value; } }

        private string _passsword = string.Empty;
        public string Passsword { get { return this._passsword; } set { this._passsword = value; } }

        private string _environment = string.Empty;
        /// <summary>
        /// Passed as the env key of both connection strings and not checked for separators.
        /// </summary>
        public string Environment { get { return this._environment; } set { this._environment = value; } }

        #endregion

        #region Private methods

        private void _system_control_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            switch (e.Column.ColumnName)
            {
                // A change of down_date stops and then starts the connection check timer, so the
                // timer runs anew from that change.
                case "down_date":
                    this.StartConnectionCheckTimer(false);
                    this.StartConnectionCheckTimer(true);
                    break;
            }
        }
        #endregion

        #region Private fields/methods

        /// <summary>
        /// Occurs when the connection is closed.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        /// <summary>
        /// Holds only active tables that started successfully. Close disposes them, and
        /// ReactivateActiveTables restarts them after a reconnect.
        /// </summary>
        private List<ActiveDataTable> _activeTables = new List<ActiveDataTable>();
        /// <summary>
        /// The port each route chose. The winning worker copies its value into _port unless it is
        /// reconnecting.
        /// </summary>
        private int _newDbPort = -1;
        private int _oldDbPort = -1;
        /// <summary>
        /// Set by each open loop when it stops, so the waiting worker can stop waiting before
        /// DbConnectionTimeOutS has passed.
        /// </summary>
        private ManualResetEvent _openOldDbEvent = new ManualResetEvent(false);
        private ManualResetEvent _openNewDbEvent = new ManualResetEvent(false);
        /// <summary>
        /// Incremented when an open loop starts and decremented when it stops; Close waits for it
        /// to reach zero.
        /// </summary>
        private int _activeAsyncConnectionAttempts = 0;

        /// <summary>
        /// Do events provided by .NET platform.
        /// </summary>
        private static void DoEvents()
        {
            // Lets queued Windows Forms messages run on the calling thread.
            Application.DoEvents();
        }

        private void ConnectNewDbAsync(object state)
        {
            int newDbPort = (int)state;
            PolyConnection newDbPolyConn = null;
            // On a reconnect the shared connection and the stored _port are reused instead of a
            // new connection and the queued port; the connection is closed first so that its
            // connection string can be rewritten.
            if (this._isReconnecting)
            {
                if (this._polyConnection.State != System.Data.ConnectionState.Closed)
                {
                    this._polyConnection.Close();
                }
                newDbPolyConn = this._polyConnection;
                newDbPort = this._port;
            }
            else
            {
                newDbPolyConn = new PolyConnection();
            }

            // With address A, port 8001 and a 10 second open timeout this gives "data
            // service=A:8001;Connect Timeout=10000;user id=...;password=...;env=...".
            newDbPolyConn.ConnectionString = string.Format("data service={0}:{1};Connect Timeout={2};user id={3};password={4};env={5}",
                this._ipAddress, newDbPort.ToString(), (DbAccessSettings.OpenConnectionTimeOutS * 1000).ToString(),
                this.UserName, this.Passsword, this.Environment);
            // The reset must come before the loop is queued, so that a signal left from an earlier
            // attempt cannot end the wait at once.
            this._openNewDbEvent.Reset();
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(this.OpenNewDbAsync), newDbPolyConn);
            // Returns when the open loop stops or after DbConnectionTimeOutS seconds. In the
            // second case the loop may keep retrying in the background until the state reaches one
            // of its stop values.
            this._openNewDbEvent.WaitOne(DbAccessSettings.DbConnectionTimeOutS * 1000, false);

            // Both workers decide under the same lock, so at most one of them can switch the state
            // to Open and adopt its connection.
            lock (this._syncObj)
            {
                bool isNewlyCreated = true;
                if (this._connectionState == DbConnectionState.InvalidUserOrPassword)
                {
                    this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);
                }
                else if (this._connectionState == DbConnectionState.CancelPending)
                {
                    this._connectionState = DbConnectionState.Canceled;
                    this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);
                }
                else
                {
                    // When the other route has already opened, or the attempt was cancelled, this
                    // result is dropped and its connection disposed below.
                    if (this._connectionState != DbConnectionState.Canceled && this._connectionState != DbConnectionState.Open)
                    {
                        if (newDbPolyConn.State == ConnectionState.Open)
                        {
                            this._connectionState = DbConnectionState.Open;
                            if (!this._isReconnecting)
                            {
                                // The winning route's port and route choice are stored, so the
                                // next Connect() goes straight to this route.
                                this._port = this._newDbPort;
                                this._pbRequired = false;
                                this._polyConnection = newDbPolyConn;
                            }
                            this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);
                            isNewlyCreated = false;
                        }
                        else if (this._connectionState == DbConnectionState.OldDbTimeOut ||
                            this._pbRequired == false)
                        {
                            // The attempt ends with TimeOut when the broker route has already
                            // failed (OldDbTimeOut) or was never wanted (_pbRequired false).
                            // Otherwise NewDbTimeOut leaves the decision to the broker route.
                            this._connectionState = DbConnectionState.TimeOut;
                            this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);
                        }
                        else
                        {
                            this._connectionState = DbConnectionState.NewDbTimeOut;
                        }
                    }
                }

                // A connection that was not adopted as _polyConnection is disposed, and any
                // exception from that is ignored. While reconnecting, the connection is
                // _polyConnection itself and is not adopted again, so an unsuccessful reconnect
                // only closes the shared instance, which the next reconnect opens again.
                if (isNewlyCreated)
                {
                    try
                    {
                        if (newDbPolyConn == this._polyConnection)
                        {
                            newDbPolyConn.Close();
                        }
                        else
                        {
                            newDbPolyConn.Dispose();
                        }
                    }
                    catch { }
                }
            }
        }

        private void ConnectOldDbAsync(object state)
        {
            int oldDbPort = (int)state;
            PolyConnection oldDbPolyConn = null;
            if (this._isReconnecting)
            {
                if (this._polyConnection.State != System.Data.ConnectionState.Closed)
                {
                    this._polyConnection.Close();
                }
                oldDbPolyConn = this._polyConnection;
            }
            else
            {
                oldDbPolyConn = new PolyConnection();
            }

            // The broker route always connects to localhost, with the same credentials and timeout
            // as the direct route.
            oldDbPolyConn.ConnectionString = string.Format("data service={0}:{1};Connect Timeout={2};user id={3};password={4};env={5}",
                "localhost", oldDbPort.ToString(), (DbAccessSettings.OpenConnectionTimeOutS * 1000).ToString(),
                this.UserName, this.Passsword, this.Environment);
            this._openOldDbEvent.Reset();
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(this.OpenOldDbAsync), oldDbPolyConn);
            this._openOldDbEvent.WaitOne(DbAccessSettings.DbConnectionTimeOutS * 1000, false);

            lock (this._syncObj)
            {
                bool isNewlyCreated = true;
                if (this._connectionState == DbConnectionState.InvalidUserOrPassword)
                {
                    this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);
                }
                else if (this._connectionState == DbConnectionState.CancelPending)
                {
                    this._connectionState = DbConnectionState.Canceled;
                    this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);
                }
                else
                {
                    if (this._connectionState != DbConnectionState.Canceled && this._connectionState != DbConnectionState.Open)
                    {
                        if (oldDbPolyConn.State == ConnectionState.Open)
                        {
                            // Only when both routes were tried for a remote server is the broker
                            // connection checked further.
                            if (this._pbRequired == null && this._ipAddress != "localhost" && !this._ipAddress.StartsWith("127."))
                            {
                                PolyCommand command = new PolyCommand("select version from system_control", oldDbPolyConn);
                                try
                                {
                                    float version = -1f;
                                    try
                                    {
                                        object result = command.ExecuteScalar();
                                        version = MathEx.RoundToFloat(result);
                                    }
                                    catch { }

                                    // The broker connection is kept only for a server whose
                                    // version reads below 4.89. A version of 4.89 or higher, or
                                    // one that could not be read and stays -1, closes it and
                                    // counts as a failure of this route, leaving the decision to
                                    // the direct route. For example, 4.5 keeps the connection and
                                    // 5.0 drops it.
                                    if (MathEx.FloatCompare(version, 4.89f) >= 0 || version < 0)
                                    {
                                        oldDbPolyConn.Close();
                                        if (this._connectionState == DbConnectionState.NewDbTimeOut || this._pbRequired == true)
                                        {
                                            this._connectionState = DbConnectionState.TimeOut;
                                            this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);
                                        }
                                        else
                                        {
                                            this._connectionState = DbConnectionState.OldDbTimeOut;
                                        }
                                    }
                                }
                                finally
                                {
                                    if (command != null)
                                    {
                                        command.Dispose();
                                    }
                                }
                            }

                            // The connection is adopted only if the version check did not just
                            // turn this route into a timeout.
                            if (this._connectionState != DbConnectionState.OldDbTimeOut &&
                                this._connectionState != DbConnectionState.TimeOut)
                            {
                                this._connectionState = DbConnectionState.Open;
                                if (!this._isReconnecting)
                                {
                                    this._port = this._oldDbPort;
                                    // Records that the broker route won, so later Connect() calls
                                    // skip the direct route.
                                    this._pbRequired = true;
                                    this._polyConnection = oldDbPolyConn;
                                }
                                this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);
                                isNewlyCreated = false;
                            }
                        }
                        else
                        {
                            // The broker route failed to open. It is final TimeOut if the direct
                            // route has already timed out or only the broker was wanted, otherwise
                            // OldDbTimeOut lets the direct route decide.
                            if (this._connectionState == DbConnectionState.NewDbTimeOut ||
                                this._pbRequired == true)
                            {
                                this._connectionState = DbConnectionState.TimeOut;
                                this._threadMarshaller.Post(this.ConnectAsyncCallback, this._connectionState);
                            }
                            else
                            {
                                this._connectionState = DbConnectionState.OldDbTimeOut;
                            }
                        }
                    }
                }

                if (isNewlyCreated)
                {
                    try
                    {
                        // During a reconnect the unused connection is the shared _polyConnection,
                        // so it is only closed and not disposed.
                        if (oldDbPolyConn == this._polyConnection)
                        {
                            oldDbPolyConn.Close();
                        }
                        else
                        {
                            oldDbPolyConn.Dispose();
                        }
                    }
                    catch { }
                }
            }
        }

        private void OpenNewDbAsync(object state)
        {
            // The counter lets Close wait until this loop has stopped.
            this._activeAsyncConnectionAttempts++;
            PolyConnection polyConn = (PolyConnection)state;
            bool opened = false;
            while (!opened)
            {
                try
                {
                    polyConn.Open();
                    opened = true;
                }
                catch (System.Exception e)
                {
                    // The provider's exact message text is the only sign of bad credentials here;
                    // any other failure keeps retrying.
                    if (e.Message == "Failed to authenticate user")
                    {
                        // No need to continue if username or password is invalid!
                        this.DbConnectionState = DbConnectionState.InvalidUserOrPassword;
                    }

                    // The loop stops on success, cancellation, a final result, the other route's
                    // Open, or its own route's NewDbTimeOut set by the worker after its wait ran
                    // out. OldDbTimeOut does not stop it, so the direct route keeps trying while
                    // the broker route fails.
                    DbConnectionState state2 = this.DbConnectionState;
                    switch (state2)
                    {
                        case DbConnectionState.Open:
                        case DbConnectionState.CancelPending:
                        case DbConnectionState.Canceled:
                        case DbConnectionState.TimeOut:
                        case DbConnectionState.NewDbTimeOut:
                        case DbConnectionState.InvalidUserOrPassword:
                            opened = true;
                            break;
                    }
                }

                if (opened)
                {
                    this._openNewDbEvent.Set();
                    this._activeAsyncConnectionAttempts--;
                }
                else
                {
                    // Retries every 200 ms; the connection timeout of each Open call adds to this.
                    System.Threading.Thread.Sleep(200);
                }
            }
        }

        private void OpenOldDbAsync(object state)
        {
            this._activeAsyncConnectionAttempts++;
            PolyConnection polyConn = (PolyConnection)state;
            bool opened = false;
            while (!opened)
            {
                try
                {
                    polyConn.Open();
                    opened = true;
                }
                catch (System.Exception e)
                {
                    if (e.Message == "Failed to authenticate user")
                    {
                        // No need to continue if username or password is invalid!
                        this.DbConnectionState = DbConnectionState.InvalidUserOrPassword;
                    }

                    // Mirrors the direct loop, but stops on OldDbTimeOut, its own route's timeout,
                    // and keeps going on NewDbTimeOut.
                    DbConnectionState state2 = this.DbConnectionState;
                    switch (state2)
                    {
                        case DbConnectionState.Open:
                        case DbConnectionState.CancelPending:
                        case DbConnectionState.Canceled:
                        case DbConnectionState.TimeOut:
                        case DbConnectionState.OldDbTimeOut:
                        case DbConnectionState.InvalidUserOrPassword:
                            opened = true;
                            break;
                    }
                }

                if (opened)
                {
                    this._openOldDbEvent.Set();
                    this._activeAsyncConnectionAttempts--;
                }
                else
                {
                    System.Threading.Thread.Sleep(200);
                }
            }
        }

        private DataTable GetSchemaDataTable(string dataTableName)
        {
            DataTable dataTable = null;
            // Only these four schema tables are cached; any other name returns null.
            if (dataTableName == "attributes" ||
                dataTableName == "tables" ||
                dataTableName == "indexes" ||
                dataTableName == "indexattrs")
            {
                string folder = System.IO.Path.Combine(RtrdbConnection.GetUserConfigPath(), "DbSchema");
                // The file name carries the DB version, so a server with another version loads its
                // own cache. For version V the attributes file is DbSchema\attributes_V.xml, and
                // an empty DbVersion gives attributes_.xml.
                string filePath = folder + @"\" + dataTableName + "_" + this.DbVersion + ".xml";
                if (File.Exists(filePath))
                {
                    try
                    {
                        dataTable = new DataTable(dataTableName);
                        DataSet dataSet = new DataSet();
                        // Constraints are off while reading, so cached rows that break the stored
                        // keys do not stop the load.
                        dataSet.EnforceConstraints = false;

                        // Add to _dataSet as required for ReadXml
                        dataSet.Tables.Add(dataTable);

                        // Load separately saved xml
                        dataTable.ReadXml(filePath);

                        // Remove it because ADO.NET doesn't allow a DataTable be in two DataSet at the same time
                        dataSet.Tables.Remove(dataTable);
                        dataSet.Dispose();
                    }
                    catch
                    {
                        // Use static DataTable from DB
                        dataTable = null;
                    }
                }

                if (dataTable == null && this.IsConnected)
                {
                    // Runs only while connected; without a connection and without a cache file the
                    // method returns null.
                    dataTable = this.CreateStaticTable("select * from " + dataTableName);
                    try
                    {
                        Directory.CreateDirectory(folder);
                        // Written with the schema so that ReadXml can restore column types and
                        // primary keys, which GetTableInfos needs for Rows.Find. Write failures
                        // are ignored and only mean the table is read from the database again next
                        // time.
                        dataTable.WriteXml(filePath, XmlWriteMode.WriteSchema);
                    }
                    catch { }
                }
            }

            return dataTable;
        }

        private Dictionary<string, TableInfo> GetTableInfos()
        {
            // A TableInfo is created whenever table_name changes from one row to the next, so the
            // attribute rows must arrive grouped by table. A table name appearing again after
            // another table makes Add throw.
            Dictionary<string, TableInfo> tableInfos = new Dictionary<string, TableInfo>();

            string tableNameAttrName = "table_name";
            string depthAttrName = "depth";
            string parentTableAttrName = "derived_from";
            string attributeAttrName = "name";
            string foreignTableAttrName = "foreign_table";
            string attributeNameAttrName = "attr_name";
            string typeAttrName = "type";
            string notNullAttrName = "not_null";
            string persistenceAttrName = "persistence";
            string isArrayAttrName = "isarray";
            string isAttrHiddenAttrName = "ishidden";
            string isPrimaryAttrName = "isprimary";
            
            string tableName = string.Empty;
            foreach (DataRow attributeRow in this.attributes.Rows)
            {
                string attributeName = attributeRow[attributeAttrName].ToString();
                // The flags are stored as text and parsed with bool.Parse, which accepts True or
                // False in any case and throws on other text.
                bool isPrimary = bool.Parse(attributeRow[isPrimaryAttrName].ToString());
                bool isForeign = false;

                if (tableName != attributeRow[tableNameAttrName].ToString())
                {
                    tableName = attributeRow[tableNameAttrName].ToString();
                    TableInfo tableInfo = new TableInfo();
                    // Find requires the tables schema table to have a primary key on the table
                    // name, which comes from the database or from the cached XML schema.
                    DataRow tableRow = this.tables.Rows.Find(tableName);
                    tableInfo.Depth = int.Parse(tableRow[depthAttrName].ToString());
                    tableInfo.ParentTable = tableRow[parentTableAttrName].ToString();
                    tableInfo.Persistence = bool.Parse(tableRow[persistenceAttrName].ToString());
                    tableInfos.Add(tableName, tableInfo);
                }

                // An attribute already placed in a multi-column relationship by an earlier
                // attribute is marked foreign without being scanned again.
                if (tableInfos[tableName].IsForeignKey(attributeName))
                {
                    isForeign = true;
                }
                else
                {
                    // Process foreign relationship tables.
                    // One foreign table may associate with tableName in one or more foreign relationships.
                    // One foreign relationship may associate with one or more attributes in tableName.
                    string foreignTableName = string.Empty;
                    // Foreign key indexes are found only by the name FK-<table>-<attribute>, and
                    // their attributes are read by position 0, 1, 2 and so on until Find returns
                    // null. For example, FK-t-a with rows a at 0 and b at 1 and foreign_table u
                    // adds the relationship [a, b] under u.
                    for (int index = 0, attributePos = 0; ; index++)
                    {
                        string indexName = "FK-" + tableName + "-" + attributeName;
                        DataRow indexAttrRow = this.indexattrs.Rows.Find(new object[] { indexName, index });
                        if (indexAttrRow == null)
                        {
                            break;
                        }

                        if (attributePos == 0)
                        {
                            // Position 0 opens a new relationship list under the index's
                            // foreign_table, since one foreign table may be referenced by several
                            // relationships.
                            foreignTableName = this.indexes.Rows.Find(indexName)[foreignTableAttrName].ToString();
                            List<List<string>> foreignInfo = null;
                            if (tableInfos[tableName].ForeignTableInfos.ContainsKey(foreignTableName))
                            {
                                foreignInfo = tableInfos[tableName].ForeignTableInfos[foreignTableName];
                            }
                            else
                            {
                                foreignInfo = new List<List<string>>();
                                tableInfos[tableName].ForeignTableInfos.Add(foreignTableName, foreignInfo);
                            }

                            // Create a new foreign relationship
                            foreignInfo.Add(new List<string>());
                            foreignInfo[foreignInfo.Count - 1].Add(indexAttrRow[attributeNameAttrName].ToString());
                        }
                        else
                        {
                            // Later positions extend the relationship just opened, which is always
                            // the last list under that foreign table.
                            List<List<string>> foreignInfo = tableInfos[tableName].ForeignTableInfos[foreignTableName];

                            // Add to existing foreign relationship
                            foreignInfo[foreignInfo.Count - 1].Add(indexAttrRow[attributeNameAttrName].ToString());
                        }

                        isForeign = true;
                        attributePos++;
                    }
                }

                AttributeInfo attributeInfo = new AttributeInfo(attributeRow[typeAttrName].ToString(),
                    bool.Parse(attributeRow[notNullAttrName].ToString()),
                    bool.Parse(attributeRow[persistenceAttrName].ToString()),
                    bool.Parse(attributeRow[isArrayAttrName].ToString()),
                    bool.Parse(attributeRow[isAttrHiddenAttrName].ToString()),
                    isPrimary,
                    isForeign);
                // Adding the same attribute name twice for one table throws, so each attribute row
                // must be unique per table.
                tableInfos[tableName].AttributeInfos.Add(attributeName, attributeInfo);

                if (isPrimary)
                {
                    // Primary keys keep the order of the attribute rows; the inherited keys are
                    // put in front later by GetPrimaryKeys.
                    tableInfos[tableName].PrimaryKeys.Add(attributeName);
                }
            }

            return tableInfos;
        }

        private void GetPrimaryKeys(string table, List<string> primaryKeys)
        {
            // An unknown table throws KeyNotFoundException from the dictionary indexer. The
            // recursion ends at a table whose ParentTable is empty.
            if (this.TableInfos[table].ParentTable != string.Empty)
            {
                this.GetPrimaryKeys(this.TableInfos[table].ParentTable, primaryKeys);
            }
            primaryKeys.AddRange(this.TableInfos[table].PrimaryKeys);
        }

        private void GetForeignKeys(string table, List<string> foreignKeys)
        {
            if (this.TableInfos[table].ParentTable != string.Empty)
            {
                this.GetForeignKeys(this.TableInfos[table].ParentTable, foreignKeys);
            }

            Dictionary<string, List<List<string>>> foreignTableInfos = this.TableInfos[table].ForeignTableInfos;
            // Every attribute of every relationship is added, so a key used in two relationships
            // appears twice.
            foreach (string foreignTable in foreignTableInfos.Keys)
            {
                List<List<string>> foreignInfo = foreignTableInfos[foreignTable];
                foreach (List<string> foreignAttrs in foreignInfo)
                {
                    foreignKeys.AddRange(foreignAttrs);
                }
            }
        }

        private void GetPersistentAttributes(string table, List<string> attributes)
        {
            if (this.TableInfos[table].ParentTable != string.Empty)
            {
                this.GetPersistentAttributes(this.TableInfos[table].ParentTable, attributes);
            }
            attributes.AddRange(this.TableInfos[table].GetPersistentAttributes());
        }

        private void GetAllAttributes(string table, List<string> allAttributes)
        {
            if (this.TableInfos[table].ParentTable != string.Empty)
            {
                this.GetAllAttributes(this.TableInfos[table].ParentTable, allAttributes);
            }

            // Hidden attributes are included, so generated select statements list them as well.
            bool showHidden = true;
            allAttributes.AddRange(this.TableInfos[table].GetAllAttributes(showHidden));
        }

        /// <summary>
        /// Generate a SQL string to update column values of a table.
        /// </summary>
        /// <param name="tableName">Specifies the DataTable name.</param>
        /// <param name="primaryKeys">Specifies the primary key name-value dictionary.</param>
        /// <param name="attributes">Specifies the column name-value dictionary.</param>
        /// <param name="parameters">The parameter collection of the generated SQL statement.</param>
        /// <returns>The SQL statement to update the table.</returns>
        [Obsolete("Please use SqlBuilder based implementation instead.")]
        private string GetUpdateStatement(string tableName, List<KeyValuePair<string, object>> primaryKeys,
            List<KeyValuePair<string, object>> attributes, List<PolyParameter> parameters)
        {
            // This is only the starting capacity of the StringBuilder and not a limit; longer
            // statements still grow it.
            int maxSqlLength = 65535; // 2^16-1
            StringBuilder sqlStr = new StringBuilder(maxSqlLength);
            sqlStr.Append("update " + tableName + " set ");
            string value = string.Empty;
            DateTimeFormatInfo dtFormat = System.Globalization.DateTimeFormatInfo.InvariantInfo;

            for (int i = 0; i < attributes.Count; i++)
            {
                if (i > 0)
                {
                    sqlStr.Append(", ");
                }
                sqlStr.Append(attributes[i].Key + " = ");
                if (attributes[i].Value != null)
                {
                    // The case is chosen by the value's runtime type name. Unrecognised types,
                    // such as int or bool, use ToString, so 5 becomes 5 and true becomes True.
                    string objectType = attributes[i].Value.GetType().ToString();
                    switch (objectType)
                    {
                        case "System.String":
                            value = attributes[i].Value.ToString();
                            if (value != string.Empty && objectType == "System.DateTime")
                            {
                                DateTime dt = (DateTime)attributes[i].Value;
                                // DateTime text uses the invariant format dd-MMM-yyyy
                                // HH:mm:ss.fff, with the month as a three-letter English
                                // abbreviation.
                                value = dt.ToString("dd-MMM-yyyy HH:mm:ss.fff", dtFormat);
                            }
                            sqlStr.Append("'" + value.Replace("'", "''") + "'");
                            break;
                        case "System.DateTime":
                            value = attributes[i].Value.ToString();
                            if (value != string.Empty && objectType == "System.DateTime")
                            {
                                DateTime dt = (DateTime)attributes[i].Value;
                                value = dt.ToString("dd-MMM-yyyy HH:mm:ss.fff", dtFormat);
                            }
                            sqlStr.Append("'" + value + "'");
                            break;
                        case "System.Byte[]":
                            byte[] data = attributes[i].Value as byte[];
                            // Binary data is not written into the text. The placeholder
                            // :<binary>name refers to the parameter with the same name added next.
                            sqlStr.Append(":<binary>" + attributes[i].Key);
                            PolyParameter dataParam = new PolyParameter(attributes[i].Key, PolyDbType.Binary);
                            dataParam.Value = data;
                            parameters.Add(dataParam);
                            break;
                        case "System.Single":
                        case "System.Double":
                            // Float and double go through MathEx.RoundToInvariantFloatString, and
                            // an empty result is written as SQL null.
                            value = MathEx.RoundToInvariantFloatString(attributes[i].Value);
                            if (value == string.Empty)
                            {
                                sqlStr.Append("null");
                            }
                            else
                            {
                                sqlStr.Append(value);
                            }
                            break;
                        default:
                            value = attributes[i].Value.ToString();
                            if (value == string.Empty)
                            {
                                sqlStr.Append("null");
                            }
                            else
                            {
                                sqlStr.Append(value);
                            }
                            break;
                    }
                }
                else
                {
                    // A null value becomes SQL null.
                    sqlStr.Append("null");
                }
            }

            sqlStr.Append(" where ");
            for (int i = 0; i < primaryKeys.Count; i++)
            {
                if (i > 0)
                {
                    sqlStr.Append(" and ");
                }
                sqlStr.Append(primaryKeys[i].Key + " = ");
                // Key values must not be null, since GetType would throw. Strings and dates are
                // quoted; other values are written with quotes doubled but without surrounding
                // quotes.
                string objectType = primaryKeys[i].Value.GetType().ToString();
                if (objectType == "System.String" || objectType == "System.DateTime")
                {
                    sqlStr.Append("'");
                }
                if (objectType == "System.DateTime")
                {
                    value = ((DateTime)primaryKeys[i].Value).ToString("dd-MMM-yyyy HH:mm:ss.fff", dtFormat);
                }
                else
                {
                    value = primaryKeys[i].Value.ToString().Replace("'", "''");
                }
                sqlStr.Append(value);
                if (objectType == "System.String" || objectType == "System.DateTime")
                {
                    sqlStr.Append("'");
                }
            }

            return sqlStr.ToString();
        }

        /// <summary>
        /// Generate a SQL string to insert one row of values into a table.
        /// </summary>
        /// <param name="tableName">Specifies the DataTable name.</param>
        /// <param name="primaryKeys">Specifies the primary key name-value dictionary.</param>
        /// <param name="attributes">Specifies the column name-value dictionary.</param>
        /// <param name="parameters">The parameter collection of the generated SQL statement.</param>
        /// <returns>The SQL statement to insert the column to the table.</returns>
        [Obsolete("Please use SqlBuilder based implementation instead.")]
        private string GetInsertStatement(string tableName, List<KeyValuePair<string, object>> primaryKeys,
            List<KeyValuePair<string, object>> attributes, List<PolyParameter> parameters)
        {
            int maxSqlLength = 65535; // 2^16-1
            StringBuilder sqlStr = new StringBuilder(maxSqlLength);
            // Key columns come first, then attribute columns in list order, and the values below
            // follow the same order.
            sqlStr.Append("insert into " + tableName + " (");
            for (int i = 0; i < primaryKeys.Count; i++)
            {
                if (i > 0)
                {
                    sqlStr.Append(", ");
                }
                sqlStr.Append(primaryKeys[i].Key);
            }
            for (int i = 0; i < attributes.Count; i++)
            {
                // Attribute columns always get a leading comma, so the statement needs at least
                // one primary key column before them.
                sqlStr.Append(", ");
                sqlStr.Append(attributes[i].Key);
            }
            sqlStr.Append(") values (");

            string value = string.Empty;
            DateTimeFormatInfo dtFormat = System.Globalization.DateTimeFormatInfo.InvariantInfo;
            // Keys are written with the same quoting rules as in the where clause of
            // GetUpdateStatement.
            for (int i = 0; i < primaryKeys.Count; i++)
            {
                if (i > 0)
                {
                    sqlStr.Append(", ");
                }
                string objectType = primaryKeys[i].Value.GetType().ToString();
                if (objectType == "System.String" || objectType == "System.DateTime")
                {
                    sqlStr.Append("'");
                }
                if (objectType == "System.DateTime")
                {
                    DateTime dt = (DateTime)primaryKeys[i].Value;
                    value = dt.ToString("dd-MMM-yyyy HH:mm:ss.fff", dtFormat);
                }
                else
                {
                    value = primaryKeys[i].Value.ToString().Replace("'", "''");
                }
                sqlStr.Append(value);
                if (objectType == "System.String" || objectType == "System.DateTime")
                {
                    sqlStr.Append("'");
                }
            }

            for (int i = 0; i < attributes.Count; i++)
            {
                // Attribute values use the same type switch as GetUpdateStatement, each preceded
                // by a comma to follow the key values.
                sqlStr.Append(", ");
                if (attributes[i].Value != null)
                {
                    string objectType = attributes[i].Value.GetType().ToString();
                    switch (objectType)
                    {
                        case "System.String":
                            value = attributes[i].Value.ToString();
                            if (value != string.Empty && objectType == "System.DateTime")
                            {
                                DateTime dt = (DateTime)attributes[i].Value;
                                value = dt.ToString("dd-MMM-yyyy HH:mm:ss.fff", dtFormat);
                            }
                            sqlStr.Append("'" + value.Replace("'", "''") + "'");
                            break;
                        case "System.DateTime":
                            value = attributes[i].Value.ToString();
                            if (value != string.Empty && objectType == "System.DateTime")
                            {
                                DateTime dt = (DateTime)attributes[i].Value;
                                value = dt.ToString("dd-MMM-yyyy HH:mm:ss.fff", dtFormat);
                            }
                            sqlStr.Append("'" + value + "'");
                            break;
                        case "System.Byte[]":
                            byte[] data = attributes[i].Value as byte[];
                            // As in the update, the binary value is bound through a parameter
                            // named after its column.
                            sqlStr.Append(":<binary>" + attributes[i].Key);
                            PolyParameter dataParam = new PolyParameter(attributes[i].Key, PolyDbType.Binary);
                            dataParam.Value = data;
                            parameters.Add(dataParam);
                            break;
                        case "System.Single":
                        case "System.Double":
                            value = MathEx.RoundToInvariantFloatString(attributes[i].Value);
                            if (value == string.Empty)
                            {
                                sqlStr.Append("null");
                            }
                            else
                            {
                                sqlStr.Append(value);
                            }
                            break;
                        default:
                            value = attributes[i].Value.ToString();
                            if (value == string.Empty)
                            {
                                sqlStr.Append("null");
                            }
                            else
                            {
                                sqlStr.Append(value);
                            }
                            break;
                    }
                }
                else
                {
                    sqlStr.Append("null");
                }
            }

            // Closes the values list; the statement is returned without a trailing semicolon.
            sqlStr.Append(")");

            return sqlStr.ToString();
        }

        #endregion
    }
}
