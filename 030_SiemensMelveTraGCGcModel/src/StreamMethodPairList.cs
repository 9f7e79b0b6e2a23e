/*
 * Holds the entries of one sequence, loaded from the sequence_entry rows whose application id and
 * sequence id match. A new entry takes its application id from the parent application, its
 * sequence id from the ancestor Sequence, and the lowest unused entry id counting up from 1.
 * Unlike the entries themselves, this list does not watch the table for added or deleted rows.
 */
using System;
using System.Linq;

using Csla;
using Common;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel {
    [Serializable]
    public class StreamMethodPairList : GcBusinessListBase<StreamMethodPairList, StreamMethodPair> {
        #region INTERNAL API

        public StreamMethodPair AddNewStreamMethodPair() {
            GcApplication _app = AnalyzerContext.GetParentApplication( this );
            Sequence _seq = ((IChild)this).GetAncestor(typeof(Sequence)) as Sequence;
            StreamMethodPair newSmPair = StreamMethodPair.NewStreamMethodPair( _app.Id, _seq.Id );
            // For example, existing entry ids {1, 3} give the new entry id 2. An empty list gives
            // 1.
            newSmPair.SequenceEntryId = LowestSequenceEntryIdAvailable;
            this.Add( newSmPair );
            return newSmPair;
        }

        internal int LowestSequenceEntryIdAvailable {
            get {
                for( int id = 1; ; ++id ) {
                    if( this.FirstOrDefault(p => 
                        p.SequenceEntryId == id) == null ) return id;
                }
            }
        }

        #endregion //INTERNAL API


        #region Factory Methods

        private StreamMethodPairList( Sequence seq ) {
            MarkAsChild();

            // The analyzer and its connection are used here without a null check.
            RtrdbConnection _conn = AnalyzerContext.Analyzer.Connection;
            if( _conn.IsConnected ) {
                // Notifications are switched off during the bulk load and switched back on
                // afterwards, so bound views do not react to each added entry.
                this.RaiseListChangedEvents = false;
                foreach( System.Data.DataRow _dr in _conn.sequence_entry.Rows ) {
                    if( (int)_dr[ "application_id" ] == seq.ApplicationId
                        && (int)_dr["id"] == seq.Id ) {
                        StreamMethodPair newSMPair = StreamMethodPair.GetStreamMethodPair( _dr );
                        Add( newSMPair );
                    }
                }
                this.RaiseListChangedEvents = true;
            }
        }

        internal static StreamMethodPairList GetStreamMethodPairs( Sequence seq ) {
            return new StreamMethodPairList( seq );
        }

        internal static StreamMethodPairList NewSequenceEntries() {
            return new StreamMethodPairList();
        }

        /// <summary>
        /// Builds an empty child list that loads nothing and is filled only through Add.
        /// </summary>
        private StreamMethodPairList() {
            MarkAsChild();
        }

        #endregion //Factory Methods
    }
}
