/*
 * A DataTable bound to one SQL statement and connection that can run as a live query.
 * StartActiveQuery creates an active adapter and fills the table. After that, local adds, edits
 * and deletes are pushed back through the adapter's Update, except while the adapter is applying
 * deltas. StopActiveQuery and Dispose release the adapter.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using Brimetia.PolyProvider;
    using Siemens.MelveTra.GC.CommonUtilities;
    using System.Data;

    public class ActiveDataTable2 : DataTable
    {
        private PolyConnection _connection;
        private PolyDataAdapter _activeDataAdapter;

        public string SQL { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// Only stores the settings and logs the table name and SQL; no query runs until
        /// StartActiveQuery is called.
        /// </summary>
        public ActiveDataTable2(PolyConnection connecttion, string sql, string tableName)
        {
            this.CS3Trace().Debug(_ActiveTable => tableName, _Sql => sql);

            this._connection = connecttion;
            this.SQL         = sql;
            this.TableName   = tableName;
            IsActive         = false;
        }

        public void StartActiveQuery()
        {
            // Restarting disposes the old adapter first, so at most one adapter feeds this table.
            if (IsActive)
                StopActiveQuery();

            _activeDataAdapter = new ActiveDataAdapter2();
            _activeDataAdapter.SelectCommand = new PolyCommand(SQL, _connection);
            _activeDataAdapter.Fill(this);

            IsActive = true;
        }

        public void StopActiveQuery()
        {
            if (!IsActive)
                return;

            _activeDataAdapter.Dispose();
            _activeDataAdapter = null;

            IsActive = false;
        }

        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            // Skipped while the adapter applies deltas, so changes coming from the adapter are not
            // sent back. Update runs before base subscribers hear of the change.
            if (_activeDataAdapter != null && !_activeDataAdapter.ApplyingDeltas)
            {
                if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change)
                {
                    _activeDataAdapter.Update();
                }
            }

            base.OnRowChanged(e);
        }

        protected override void OnRowDeleted(DataRowChangeEventArgs e)
        {
            if (_activeDataAdapter != null && !_activeDataAdapter.ApplyingDeltas)
            {
                if (e.Action == DataRowAction.Delete)
                {
                    _activeDataAdapter.Update();
                }
            }

            base.OnRowDeleted(e);
        }

        protected override void Dispose(bool disposing)
        {
            StopActiveQuery();
            base.Dispose(disposing);
        }
    }
}
