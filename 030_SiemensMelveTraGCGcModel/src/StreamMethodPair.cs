/*
 * One entry of a sequence: it pairs a stream with a method and carries an enable flag, a
 * calibration level and a run type. The entry is keyed by application id, sequence id and entry id
 * (sqid). It is either created new for an application and sequence, or loaded from a
 * sequence_entry row. Insert and ToggleEnable write straight to the database through SQL builders.
 * Changes to the enable column in the shared sequence_entry table are mirrored back into the
 * object through ColumnChanged, which each constructor subscribes to and Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Csla;
using Csla.Core;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel {
    [Serializable]
    public class StreamMethodPair : GcBusinessBase<StreamMethodPair> {
        /// <summary>
        /// This is the table the ColumnChanged handler is attached to. It stays null when there was
        /// no analyzer connection at construction.
        /// </summary>
        private DataTable _sequence_entry;

        private static PropertyInfo<int>        ApplicationIdProperty       = RegisterProperty<int>( new PropertyInfo<int>( "ApplicationId" ) );
        private static PropertyInfo<int>        SequenceIdProperty          = RegisterProperty<int>( new PropertyInfo<int>( "SequenceId" ) );
        private static PropertyInfo<int>        SequenceEntryIdProperty     = RegisterProperty<int>( new PropertyInfo<int>( "SequenceEntryId" ) );
        /// <summary>
        /// Backs IsEnabled under the registered name "IsEnabled" and defaults to true, which is
        /// also the value kept when a loaded row's enable column is null.
        /// </summary>
        private static PropertyInfo<bool>       IsUsedProperty              = RegisterProperty<bool>( new PropertyInfo<bool>( "IsEnabled", "Enable", true ) );
        private static PropertyInfo<int>        CalibrationLevelProperty    = RegisterProperty<int>( new PropertyInfo<int>( "CalibrationLevel", "Calibration Level", 0 ) );
        /// <summary>
        /// Both the stream and method ids default to -1 until they are assigned or loaded.
        /// </summary>
        private static PropertyInfo<int>        StreamIdProperty            = RegisterProperty<int>( new PropertyInfo<int>( "StreamId", "Stream ID", -1 ) );
        private static PropertyInfo<int>        MethodIdProperty            = RegisterProperty<int>( new PropertyInfo<int>( "MethodId", "Method ID", -1 ) );
        /// <summary>
        /// The default run type combines the bits of StreamType.SAMPLE and
        /// RunType.KnownAmtUnkwnComp with a bitwise OR, so both enums share one integer.
        /// </summary>
        private static PropertyInfo<Common.RunType>        RunTypeProperty = RegisterProperty<Common.RunType>( new PropertyInfo<Common.RunType>( "RunType", "Run Type", (Common.RunType)( (int)StreamType.SAMPLE | (int)Common.RunType.KnownAmtUnkwnComp ) ) );

        public int ApplicationId {
            get { return GetProperty<int>( ApplicationIdProperty ); }
            set { SetProperty<int>( ApplicationIdProperty, value ); }
        }

        public int SequenceId {
            get { return GetProperty<int>( SequenceIdProperty ); }
            set { SetProperty<int>( SequenceIdProperty, value ); }
        }

        public int SequenceEntryId {
            get { return GetProperty<int>( SequenceEntryIdProperty ); }
            set { SetProperty<int>( SequenceEntryIdProperty, value ); }
        }

        public bool IsEnabled {
            get { return GetProperty<bool>( IsUsedProperty ); }
            set { SetProperty<bool>( IsUsedProperty, value ); }
        }

        public int CalibrationLevel {
            get { return GetProperty<int>( CalibrationLevelProperty ); }
            set { SetProperty<int>( CalibrationLevelProperty, value ); }
        }

        public int StreamId {
            get { return GetProperty<int>( StreamIdProperty ); }
            set { SetProperty<int>( StreamIdProperty, value ); }
        }

        public int MethodId {
            get { return GetProperty<int>( MethodIdProperty ); }
            set { SetProperty<int>( MethodIdProperty, value ); }
        }

        public Common.RunType RunType {
            get { return GetProperty<Common.RunType>( RunTypeProperty ); }
            set { SetProperty<Common.RunType>( RunTypeProperty, value ); }
        }

        #region PUBLIC API

        /// <summary>
        /// Writes every field as a new sequence_entry row, executed at once on the database
        /// connection. ApplicationId is written to both application_id and stream_app. The run type
        /// is stored as its integer value.
        /// </summary>
        public void Insert() {
            SqlInsertBuilder builder = new SqlInsertBuilder( "sequence_entry" );
            builder.AddValueField( "application_id", ApplicationId );
            builder.AddValueField( "id", SequenceId );
            builder.AddValueField( "sqid", SequenceEntryId );
            builder.AddValueField( "enable", IsEnabled );
            builder.AddValueField( "run_type", ( int )RunType );
            builder.AddValueField( "curr_cal", CalibrationLevel );
            builder.AddValueField( "method_id", MethodId );
            builder.AddValueField( "stream_app", ApplicationId );
            builder.AddValueField( "stream_id", StreamId );
            AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery( builder );
        }

        /// <summary>
        /// Only detaches the entry from its parent StreamMethodPairList and issues no SQL. Without
        /// such an ancestor, the call does nothing.
        /// </summary>
        public override void Delete() {
            StreamMethodPairList parentStreams = ((IChild)this).GetAncestor(typeof(StreamMethodPairList)) as StreamMethodPairList;
            if( parentStreams != null ) parentStreams.Remove(this);
        }

        /// <summary>
        /// Writes the negated enable flag for the row that matches the three ids. The local
        /// IsEnabled is not changed here. It changes only if the sequence_entry table raises
        /// ColumnChanged for this row, which the handler below picks up.
        /// </summary>
        public void ToggleEnable() {
            SqlUpdateBuilder builder = new SqlUpdateBuilder( "sequence_entry" );
            builder.AddValueField( "application_id", ApplicationId, true );
            builder.AddValueField( "id", SequenceId, true );
            builder.AddValueField( "sqid", SequenceEntryId, true );
            builder.AddValueField( "enable", !this.IsEnabled, false );
            AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery( builder.ToString() );
        }
        #endregion

        #region Factory Methods

        internal static StreamMethodPair NewStreamMethodPair( int appId, int seqId ) {
            return  new StreamMethodPair( appId, seqId );
        }

        internal static StreamMethodPair GetStreamMethodPair( DataRow dr ) {
            return new StreamMethodPair( dr );
        }

        /// <summary>
        /// The ids are set before MarkNew, so the object starts as new. SequenceEntryId is left at
        /// its default for the caller to assign.
        /// </summary>
        private StreamMethodPair( int appId, int seqId ) {
            MarkAsChild();
            ApplicationId = appId;
            SequenceId = seqId;
            MarkNew();
            SubscribeActiveQueryEvent();
        }

        private StreamMethodPair() {
            MarkAsChild();
            SubscribeActiveQueryEvent();
        }

        /// <summary>
        /// LoadProperty fills values without change tracking. The run_type and enable columns may
        /// be null and then keep their defaults. The other columns are cast directly, so a null in
        /// any of them throws.
        /// </summary>
        private StreamMethodPair( DataRow dr ) {
            MarkAsChild();
            LoadProperty<int>( ApplicationIdProperty, ( int )dr[ "application_id" ] );
            LoadProperty<int>( SequenceIdProperty, ( int )dr[ "id" ] );
            LoadProperty<int>( SequenceEntryIdProperty, ( int )dr[ "sqid" ] );
            LoadProperty<int>( StreamIdProperty, ( int )dr[ "stream_id" ] );
            LoadProperty<int>( MethodIdProperty, ( int )dr[ "method_id" ] );
            LoadProperty<int>( CalibrationLevelProperty,( int )dr[ "curr_cal" ] );
            if( !dr.IsNull("run_type") ) {
                LoadProperty<Common.RunType>( RunTypeProperty, (Common.RunType) dr[ "run_type" ] );
            }
            if( !dr.IsNull( "enable" ) ) {
                LoadProperty<bool>( IsUsedProperty, ( bool )dr[ "enable" ] );
            }
            // Marking the object old makes a freshly loaded entry count as saved and unchanged.
            MarkOld();
            SubscribeActiveQueryEvent();
        }

        #endregion //Factory Methods

        #region Subscribe db events

        protected override void Dispose( bool disposing ) {
            UnsubscribeActiveQueryEvent();
            base.Dispose( disposing );
        }

        private void SubscribeActiveQueryEvent() {
            if( AnalyzerContext.Analyzer != null 
                    && AnalyzerContext.Analyzer.Connection != null ) {
                _sequence_entry = AnalyzerContext.Analyzer.Connection.sequence_entry;
                _sequence_entry.ColumnChanged += new System.Data.DataColumnChangeEventHandler( sequence_entry_ColumnChanged );
            }
        }

        private void UnsubscribeActiveQueryEvent() {
            if( _sequence_entry != null ) {
                _sequence_entry.ColumnChanged -= new System.Data.DataColumnChangeEventHandler( sequence_entry_ColumnChanged );
                _sequence_entry = null;
            }
        }

        private void sequence_entry_ColumnChanged( object sender, System.Data.DataColumnChangeEventArgs e ) {
            // Every entry listens to the whole table, so matching all three ids picks out this
            // entry's own row. The null checks come first because the int casts would throw on
            // DBNull.
            if (!e.Row.IsNull("application_id") 
                && !e.Row.IsNull("id") && !e.Row.IsNull("sqid")
                && (int)e.Row["application_id"] == ApplicationId
                && (int)e.Row["id"] == SequenceId
                && (int)e.Row["sqid"] == SequenceEntryId) {
                switch (e.Column.ColumnName) {
                case "enable": {
                        // If the object had no pending edits, MarkAllClean makes the value from
                        // the table count as saved, so a database-side change does not show up as
                        // a user edit. An object that was already dirty stays dirty. ProposedValue
                        // is cast to bool, so a null there throws.
                        bool wasClean = !IsDirty;
                        IsEnabled = (bool)e.ProposedValue;
                        if (wasClean) MarkAllClean();
                        break;
                    }
                default: 
                    break;
                }
            }
        }

        #endregion // Subscribe db events
    }
}
