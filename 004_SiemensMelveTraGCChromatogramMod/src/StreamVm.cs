using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using Csla.Wpf;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    /// <summary>
    /// This is the ViewModel that will be used by the View and will request changes
    /// against the model for commands or bind on observable changeable UI object model.
    /// </summary>
    public class StreamVm : ViewModel<Stream>, IDisposable
    {
        private DataTable _chromDataTable;
        protected bool _isDisposed;
        /// <summary>
        /// This is the ViewModel that will be used by the View and will request changes
        /// against the model for commands or bind on observable changeable UI object model.
        /// </summary>
        public StreamVm(Stream stream, DataTable chromDataTable)
        {
            // The view model only reads the stream, so CSLA is not asked to track its edit levels.
            ManageObjectLifetime = false;
            Model = stream;
            Model.PropertyChanged += OnModelPropertyChanged;
            _chromDataTable = chromDataTable;
            _chromDataTable.RowChanged += _chrom_RowChanged;
            _chromDataTable.RowDeleted += _chrom_RowDeleted;
        }

        /// <summary>
        /// Get Alarm
        /// </summary>
        public string Alarm
        {
            get
            {
                // Until a cycle is complete the alarm value is not shown; the text "Incomplete"
                // replaces it.
                if (!Model.IsCycleComplete)
                    return "Incomplete";
                // GoodCondition shows as an empty cell rather than its name.
                return Model.Alarm == GcAlarm.GoodCondition ? string.Empty : Model.Alarm.ToString();
            }
        }

        /// <summary>
        /// Get Warning
        /// </summary>
        public string Warning
        {
            get
            {
                return Model.Warning == GcAlarm.GoodCondition ? string.Empty : Model.Warning.ToString();
            }
        }

        /// <summary>
        /// Get whether the corresponding stream has chrom in database
        /// </summary>
        public string HasChrom
        {
            get
            {
                var hasChrom = "No";
                // With no parent application no row can match, so the answer stays "No".
                var app = AnalyzerContext.GetParentApplication(Model);
                // Rows in the Deleted state still sit in the table, so they are excluded; without
                // that check a pending delete would keep reporting "Yes".
                if (app != null && _chromDataTable != null && _chromDataTable.AsEnumerable().Any(
                    p => (p.RowState != DataRowState.Deleted) 
                    && ((int)p["application_id"] == app.Id) 
                    && ((int)p["stream_id"] == Model.Id)))
                {
                    hasChrom = "Yes";
                }

                return hasChrom;
            }
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Alarm and Warning are forwarded by name; other model changes leave the bound
            // text unchanged.
            if (e.PropertyName == "Alarm" ||
                e.PropertyName == "Warning")
            {
                OnPropertyChanged(e.PropertyName);
            }
        }

        /// <summary>
        /// Fires for add, change and delete of a row belonging to this stream's application and
        /// stream; other rows are ignored so unrelated streams do not re-query HasChrom.
        /// </summary>
        private void _chrom_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            switch (e.Action)
            {
                case DataRowAction.Add:
                case DataRowAction.Change:
                case DataRowAction.Delete:
                    var row = e.Row;
                    var app = AnalyzerContext.GetParentApplication(Model);
                    if (app != null && row != null
                        && (int)row["application_id"] == app.Id
                        && (int)row["stream_id"] == Model.Id)
                    {
                        OnPropertyChanged("HasChrom");
                    }

                    break;
            }
        }

        /// <summary>
        /// Raised after a row is removed, when its column values can no longer be read, so HasChrom
        /// is refreshed without matching the row to this stream.
        /// </summary>
        private void _chrom_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            OnPropertyChanged("HasChrom");
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call does nothing, so handlers are not removed twice.
            if (_isDisposed) return;

            try
            {
                if (disposing)
                {
                    System.GC.SuppressFinalize(this);
                }

                // de-register receiving 
                _chromDataTable.RowChanged -= _chrom_RowChanged;
                _chromDataTable.RowDeleted -= _chrom_RowDeleted;
            }
            catch (Exception)
            {
                // If unhooking throws, the object stays marked undisposed so Dispose can be called
                // again.
                _isDisposed = false;
                throw;
            }

            _isDisposed = true;
        }
    }
}
