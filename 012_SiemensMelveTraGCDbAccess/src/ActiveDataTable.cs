namespace Siemens.MelveTra.GC.DbAccess
{
    using System;
    using Brimetia.PolyProvider;
    using System.Data;

    /// <summary>
    /// An extension of PolyDataAdapter that runs in active query mode.
    /// </summary>
    public class ActiveDataAdapter : PolyDataAdapter
    {
        #region Fields

        /// <summary>
        /// Delta notifications arrive on a provider thread; the marshaller moves ApplyDeltas to the
        /// thread that created it.
        /// </summary>
        private ThreadMarshaller _threadMarshaller;
        private bool _isDisposing = false;

        #endregion
        #region Contructor

        /// <summary>
        /// Initializes a new instance of the ActiveDataAdapter class.
        /// </summary>
        public ActiveDataAdapter()
        {
            _threadMarshaller = new ThreadMarshaller();
            // Active mode makes the server push changes, which arrive through OnDeltaAvailable.
            // Updateable lets ActiveDataTable write its row changes back through Update.
            QueryMode = PolyQueryMode.Active | PolyQueryMode.Updateable;
            // The table gets the server's primary key, so callers can Rows.Find the rows that the
            // server keeps up to date.
            MissingSchemaAction = MissingSchemaAction.AddWithKey;
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// Raised automatically when a configuration change is detected.
        /// </summary>
        protected override void OnDeltaAvailable(PolyDeltaAvailableEventargs e)
        {
            base.OnDeltaAvailable(e);
            if (_threadMarshaller != null)
            {
                // No new apply is queued once disposal has begun; a callback posted before that
                // can still run.
                if (!_isDisposing)
                    _threadMarshaller.Post(AsyncCallback, null);
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the PolyDataAdapter and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The flag is set first so that deltas arriving during Cancel are not posted anymore.
            _isDisposing = true;
            if (disposing)
                GC.SuppressFinalize(this);

            // Cancel runs before the marshaller is disposed, so the server stops sending deltas
            // before their target goes away.
            Cancel();
            if (_threadMarshaller != null)
            {
                _threadMarshaller.Dispose();
                _threadMarshaller = null;
            }
            if (SelectCommand != null)
                SelectCommand.Dispose();
            base.Dispose(disposing);
        }
        #endregion
        #region Private

        private void AsyncCallback(object state)
        {
            // Runs on the marshalled thread, so table rows are changed where their handlers expect
            // them.
            ApplyDeltas();
        }

        #endregion
    }

    /// <summary>
    /// An extension of DataTable that is kept up to date by an active query.
    /// </summary>
    public class ActiveDataTable : DataTable
    {

        #region Fields

        string _sql;
        bool _isActive = false;
        RtrdbConnection _rtrdbConnection = null;
        PolyConnection _connection = null;
        PolyDataAdapter _activeDataAdapter;
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ActiveDataTable class and sets its activeQuery property.
        /// </summary>
        /// <param name="connecttion">Polyconnection object for the new data table.</param>
        /// <param name="sql">Sql command we want to use for this data table.</param>
        [Obsolete("Please use ActiveDataTable with RtrdbConnection instead.")]
        public ActiveDataTable(PolyConnection connecttion, string sql)
        {
            _connection = connecttion;           
            _sql = sql;
            // The table name is taken from the SQL text; with the other constructors, the caller
            // gives it directly.
            TableName = Connection.ExtractTableName(sql);
        }
        /// <summary>
        /// Initializes a new instance of the ActiveDataTable class and sets its activeQuery property.
        /// </summary>
        /// <param name="connecttion">Polyconnection object for the new data table.</param>
        /// <param name="sql">Sql command we want to use for this data table.</param>
        /// <param name="tableName">Table name we want to use for this data table.</param>
        [Obsolete("Please use ActiveDataTable with RtrdbConnection instead.")]
        public ActiveDataTable(PolyConnection connecttion, string sql, string tableName)
        {
            _connection = connecttion;
            _sql = sql;
            TableName = tableName;
        }
        /// <summary>
        /// Initializes a new instance of the ActiveDataTable class and sets its activeQuery property.
        /// </summary>
        /// <param name="rtrdbConnection">RtrdbConnection object for the new data table.</param>
        /// <param name="sqlSelectStatement">Sql command we want to use for this data table.</param>
        /// <param name="tableName">Table name we want to use for this data table.</param>
        public ActiveDataTable(RtrdbConnection rtrdbConnection, string sqlSelectStatement, string tableName)
        {
            _rtrdbConnection = rtrdbConnection;
            _sql = sqlSelectStatement;
            TableName = tableName;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Start the active query.
        /// </summary>
        public void StartActiveQuery()
        {
            // Starting again first disposes the old adapter, so two active queries never feed one
            // table.
            if (_isActive)
                StopActiveQuery();

            // The RtrdbConnection is preferred when present; its current connection is read at
            // each call.
            PolyConnection connection = _rtrdbConnection == null ? _connection : _rtrdbConnection.PolyConnection;
            if (connection != null)
            {
                _activeDataAdapter = new ActiveDataAdapter();

                PolyCommand command = new PolyCommand(_sql, connection);
                command.CommandTimeout = DbAccessSettings.DbCommandTimeOutS;
                _activeDataAdapter.SelectCommand = command;
                // Fill loads the current rows and, in active mode, subscribes to later changes.
                // _isActive is only set when Fill succeeds.
                _activeDataAdapter.Fill(this);
                _isActive = true;
            }
        }
        /// <summary>
        /// Stop the active query.
        /// </summary>
        public void StopActiveQuery()
        {
            if (_isActive)
            {
                _activeDataAdapter.Dispose();
                _activeDataAdapter = null;
                _isActive = false;
            }
        }
        /// <summary>
        /// Renew the active query.
        /// </summary>
        public void ReactivateActiveTable()
        {
            PolyConnection connection = _rtrdbConnection == null ? _connection : _rtrdbConnection.PolyConnection;
            if (_isActive && connection != null && _activeDataAdapter != null)
            {
                try
                {
                    // Provider errors on refill are ignored and the table keeps its old contents.
                    _activeDataAdapter.Fill(this);
                }
                catch (PolyProviderException)
                {
                }
            }
        }
        /// <summary>
        /// Overrided On RowChanged to create the Update call to the Db.
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            // Changes applied from the server are not written back, which would send them in a
            // loop.
            if (_activeDataAdapter != null && !_activeDataAdapter.ApplyingDeltas)
            {
                if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change)
                {
                    try
                    {
                        _activeDataAdapter.Update();
                    }
                    catch (Exception ex)
                    {
                        // Only this one provider message is ignored, and it matches on exact
                        // wording; every other failure propagates.
                        if (ex.Message != "Failed foreign key constraint in direct update")
                            throw;
                    }
                }
            }
            base.OnRowChanged(e);
        }
        /// <summary>
        /// Overrided OnRowDeleted to create the update call to the Db.
        /// </summary>
        protected override void OnRowDeleted(DataRowChangeEventArgs e)
        {
            if (_activeDataAdapter != null && !_activeDataAdapter.ApplyingDeltas)
            {
                if (e.Action == DataRowAction.Delete)
                    _activeDataAdapter.Update();
            }
            base.OnRowDeleted(e);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the DataTable and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                GC.SuppressFinalize(this);
            // The query is stopped and the table removed from its connection before the base
            // dispose releases the table.
            StopActiveQuery();
            if (_rtrdbConnection != null)
                _rtrdbConnection.RemoveActiveTable(this);
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sql string, e.g. "select * from Tag".
        /// </summary>
        public string Sql
        {
            get { return _sql; }
            set
            {
                _sql = value;
                // Changing the SQL renames the table, but does not restart a query that is already
                // running.
                TableName = Connection.ExtractTableName(_sql);
            }
        }
        /// <summary>
        /// Status of activeMode.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
        }
        #endregion
    }
}
