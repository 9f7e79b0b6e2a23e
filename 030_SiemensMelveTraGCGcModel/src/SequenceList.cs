/*
 * Holds the sequences of one application and keeps them in step with the connection's shared
 * sequence table. The list loads matching rows when it is built, then listens for row additions
 * and deletions. New sequences get the lowest unused id, counting up from 1, and a default name.
 * The table subscription is made in both constructors and removed in Dispose. If it were not
 * removed, the table would keep the list alive and keep calling its handlers.
 */
using System;
using System.Data;
using System.Linq;

using Common;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel {
    [Serializable]
    public class SequenceList : GcBusinessListBase<SequenceList, Sequence> {
        /// <summary>
        /// This is the table the handlers were attached to. It is kept so Dispose detaches from
        /// that same table, and it stays null when no analyzer connection existed.
        /// </summary>
        private DataTable _sequence;

        #region INTERNAL API

        public Sequence AddNewSequence() {
            GcApplication _app = AnalyzerContext.GetParentApplication( this );
            Sequence newSeq = Sequence.NewSequence( _app.Id );
            // For example, with existing ids 1, 2 and 4, the new sequence gets id 3 and the name
            // "Sequence-3".
            newSeq.Id = LowestSequenceIdAvailable;
            newSeq.Name = string.Format( "Sequence-{0}", newSeq.Id );
            this.Add( newSeq );
            return newSeq;
        }

        #endregion //INTERNAL API

        #region PUBLIC

        public Sequence GetSequence( int seqId ) {
            // Returns null when no sequence has this id.
            return this.FirstOrDefault( p => p.Id == seqId );
        }

        #endregion

        #region PRIVATE

        internal int LowestSequenceIdAvailable {
            get {
                // Scans upward from 1 and returns the first id that no sequence holds. The loop
                // always ends because the list is finite. An empty list gives 1, and ids {1, 2, 4}
                // give 3. Each step rescans the list, so the cost grows with the square of its
                // size.
                for( int id = 1; ; ++id ) {
                    if( this.FirstOrDefault(p => p.Id == id) == null ) return id;
                }
            }
        }

        #endregion

        #region Factory Methods

        private SequenceList( GcApplication app ) {
            MarkAsChild();

            if( AnalyzerContext.Analyzer != null
                    && AnalyzerContext.Analyzer.Connection != null ) {
                RtrdbConnection conn = AnalyzerContext.Analyzer.Connection;
                if( conn.IsConnected ) {
                    // List-changed notifications are switched off during the bulk load and
                    // switched back on afterwards, so bound views do not react to each added row.
                    this.RaiseListChangedEvents = false;
                    foreach( DataRow dr in conn.sequence.Rows ) {
                        if( ( int )dr[ "application_id" ] == app.Id ) {
                            Sequence sequence = Sequence.GetSequence( dr );
                            Add( sequence );
                        }
                    }
                    this.RaiseListChangedEvents = true;
                }
                // The subscription is made whenever a connection object exists, even if it is not
                // connected and nothing was loaded.
                SubscribeActiveQueryEvent();
            }
        }

        internal static SequenceList GetSequences( GcApplication app ) {
            return new SequenceList( app );
        }

        internal static SequenceList NewSequences() {
            return new SequenceList();
        }

        /// <summary>
        /// Builds an empty child list. It still subscribes, so later Add rows for the parent
        /// application fill it.
        /// </summary>
        private SequenceList() {
            MarkAsChild();
            SubscribeActiveQueryEvent();
        }

        #endregion //Factory Methods

        #region Subscribe db events

        /// <summary>
        /// The list unsubscribes before base disposal so the shared table no longer holds this
        /// list's handlers.
        /// </summary>
        protected override void Dispose(bool disposing) {
            UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }

        private void SubscribeActiveQueryEvent() {
            if( AnalyzerContext.Analyzer != null
                && AnalyzerContext.Analyzer.Connection != null ) {
                _sequence = AnalyzerContext.Analyzer.Connection.sequence;
                _sequence.RowChanged += new DataRowChangeEventHandler( sequence_RowChanged );
                _sequence.RowDeleting += new DataRowChangeEventHandler( sequence_RowDeleting );
            }
        }

        private void UnsubscribeActiveQueryEvent() {
            if( _sequence != null ) {
                // Removing with a fresh delegate works because delegate equality compares the
                // target and the method, not the instance.
                _sequence.RowChanged -= new DataRowChangeEventHandler( sequence_RowChanged );
                _sequence.RowDeleting -= new DataRowChangeEventHandler( sequence_RowDeleting );
                _sequence = null;
            }
        }

        private void sequence_RowChanged( object sender, System.Data.DataRowChangeEventArgs e ) {
            // Only Add actions are handled. Changes, commits and rollbacks of existing rows are
            // ignored here.
            switch( e.Action ) {
            case System.Data.DataRowAction.Add:
                DataRow dr = e.Row;
                GcApplication _app = AnalyzerContext.GetParentApplication( this );
                if( ( int )dr[ "application_id" ] != _app.Id ) return;
                int id = (int) dr[ "id" ];
                // This duplicate guard stops a sequence that is already in the list, for example
                // one created through AddNewSequence, from being added a second time when its row
                // appears.
                if( this.FirstOrDefault( p => p.Id == id ) != null ) return;
                Sequence sequence = Sequence.GetSequence( dr );
                Add( sequence );
                break;
            }
        }

        private void sequence_RowDeleting( object sender, System.Data.DataRowChangeEventArgs e ) {
            DataRow dr = e.Row;
            GcApplication _app = AnalyzerContext.GetParentApplication( this );
            if( (int)dr["application_id"] != _app.Id ) return;
            int id = (int)dr["id"];
            Sequence sequence = this.FirstOrDefault( p => p.Id == id );
            // A sequence is removed only if its Source includes the Database flag. Sequences
            // without that flag stay in the list even when a row with the same id is deleted.
            if( sequence != null && ( sequence.Source & ObjectSource.Database ) > 0 ) {
                Remove( sequence ); 
            }
        }

        #endregion // Subscribe db events
    }
}
