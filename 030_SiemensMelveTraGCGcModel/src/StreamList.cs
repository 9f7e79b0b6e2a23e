/*
 * Holds the Stream children of one application and keeps them in step with the connection's stream
 * table. The app constructor loads the rows matching the application's id when the connection is
 * up. After that, RowChanged adds a Stream for each newly added row of the parent application, and
 * RowDeleting removes streams that came from the database. AddNewStream creates in-memory streams
 * with the lowest free id. The handlers and AddNewStream find the parent application through
 * AnalyzerContext.GetParentApplication, so they depend on the list being attached to an
 * application.
 */
using System;
using System.Linq;
using System.Data;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// StreamList is list of Streams for a batch application.
    /// </summary>
    [Serializable]
    public class StreamList : GcBusinessListBase<StreamList, Stream>
    {
        /// <summary>
        /// Create a new Stream object and insert into the list.
        /// </summary>
        public Stream AddNewStream()
        {
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            // The parent application's id becomes the new stream's ApplicationId.
            Stream stream = Stream.NewStream(app.Id);
            // Example: with ids 1, 2 and 4 in the list the new stream gets 3 and the name
            // "Stream(3)".
            stream.Id = LowestStreamIdAvailable;
            stream.Name = String.Format("Stream({0})", stream.Id);
            Add(stream);
            return stream;
        }

        /// <summary>
        /// Get a stream object with the specified stream id.
        /// Returns null if not found.
        /// </summary>
        public Stream GetStream(int streamId)
        {
            // Returns the first stream with that id, or null if there is none.
            return this.FirstOrDefault(p => p.Id == streamId);
        }

        /// <summary>
        /// Scans upward from 1 and returns the first id no stream uses; an empty list gives 1. Each
        /// step searches the whole list, so the cost grows with the square of the count.
        /// </summary>
        internal int LowestStreamIdAvailable
        {
            get
            {
                for (int id = 1; ; id++)
                {
                    if (this.FirstOrDefault(p => p.Id == id) == null)
                    {
                        return (id);
                    }
                }
            }
        }


        #region "Constructors"

        /// <summary>
        /// Create a new instance of the list
        /// </summary>
        private StreamList(GcApplication app)
        {
            MarkAsChild();

            // Subscribe to the active query changed event to update any changes on the underlying datat.
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                RtrdbConnection connection = AnalyzerContext.Analyzer.Connection;
                // When the connection is not up the list starts empty, but it still subscribes
                // below.
                if (connection.IsConnected)
                {
                    // Create the list by selecting all streams from database
                    RaiseListChangedEvents = false;

                    // List-changed events are switched off during the bulk load so that listeners
                    // do not get one event per row.
                    foreach (DataRow dr in connection.stream.Rows)
                    {
                        if ((int)dr["application_id"] == app.Id)
                        {
                            Stream obj= Stream.GetStream(dr);
                            this.Add(obj);
                        }
                    }
                    RaiseListChangedEvents = true;
                }
                SubscribeActiveQueryEvent();
            }
        }

        internal static StreamList GetStreams(GcApplication app)
        {
            return new StreamList(app);
        }

        // Create a new list of streams for new AIP
        internal static StreamList NewStreams()
        {
            // Builds an empty list with no application filter and no rows loaded.
            return new StreamList();
        }
        // Create a new list of streams for new AIP
        private StreamList()
        {
            MarkAsChild();
            SubscribeActiveQueryEvent();
        }

        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }
        #endregion

        #region "Event Handlers"

        /// <summary>
        /// The shared stream table this list watches for added and deleted rows.
        /// </summary>
        private DataTable _stream;
        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _stream = AnalyzerContext.Analyzer.Connection.stream;
                _stream.RowChanged += new DataRowChangeEventHandler(stream_RowChanged);
                _stream.RowDeleting += new DataRowChangeEventHandler(stream_RowDeleting);
            }
        }

        private void UnsubscribeActiveQueryEvent()
        {
            if (_stream != null)
            {
                _stream.RowChanged -= new DataRowChangeEventHandler(stream_RowChanged);
                _stream.RowDeleting -= new DataRowChangeEventHandler(stream_RowDeleting);
                _stream = null;
            }
        }

        void stream_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Only added rows matter here; edits to existing rows are applied by each Stream's own
            // ColumnChanged handler.
            if (e.Action != DataRowAction.Add) return;
            DataRow dr = e.Row;
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            if ((int)dr["application_id"] != app.Id) return;
            int streamId = (int)dr["stream_id"];
            // Skips a row whose stream_id is already in the list, including one created in memory
            // by AddNewStream, so no duplicate is added.
            if (this.FirstOrDefault(p => p.Id == streamId) != null) return;
            var stream = Stream.GetStream(dr);
            Add(stream);
        }

        /// <summary>
        /// RowDeleting fires before the row is deleted, so its key values can still be read.
        /// </summary>
        void stream_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            DataRow dr = e.Row;
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            if ((int)dr["application_id"] != app.Id) return;
            int streamId = (int)dr["stream_id"];
            var stream = this.FirstOrDefault(p => p.Id == streamId);
            if (this.FirstOrDefault(p => p.Id == streamId) != null)
            {
                // Streams with Source Memory stay in the list. A database stream is removed and
                // then disposed, which detaches its column handler.
                if (stream.Source == Common.ObjectSource.Database)
                {
                    RemoveWithoutUndo(stream);
                    stream.Dispose();
                }
              }
        }
        #endregion
    }

}
