/*
 * Keeps one row of the connection's stream table as a CSLA child object, created either new in
 * memory for an application or loaded from an existing DataRow. Both constructors subscribe to the
 * shared stream DataTable's ColumnChanged event, so edits to the row with the same application_id
 * and stream_id flow into the properties without leaving a clean object dirty. Dispose detaches
 * that handler again. Source records whether the object came from memory or from the database, and
 * StreamList reads it when a table row is deleted.
 */
using System;
using System.Linq;
using System.Data;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.DbAccess;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Stream business object holds the state of a stream row and follows its changes.
    /// </summary>
    [Serializable]
    public class Stream : GcBusinessBase<Stream>
    {
        #region "Constructors"

        /// <summary>
        /// Create a new unsaved, child Stream object.
        /// </summary>
        internal static Stream NewStream(int appId)
        {
            // The returned stream has only its ApplicationId set and its Id left at 0, so the
            // caller must assign an id, as StreamList.AddNewStream does with the lowest free one.
            return new Stream(appId);
        }

        /// <summary>
        /// The row must hold non-null application_id and stream_id values, because the int casts
        /// below fail on DBNull; the other columns may be null.
        /// </summary>
        internal static Stream GetStream(DataRow dr)
        {
            return new Stream(dr);
        }

        private Stream(int appId)
        {
            // MarkAsChild makes the object live inside a parent list.
            MarkAsChild();
            // New objects are not loaded from server-side data portal.
            // We must set the application id & id with a proper value.
            ApplicationId = appId;

            // MarkAllClean clears the change flags raised by the setters above, and MarkNew then
            // flags the object as new, not yet read from the table.
            Source = ObjectSource.Memory;

            MarkAllClean();
            MarkNew();
            // Subscribe to the active query changed event to update any changes on the underlying datat.
            SubscribeActiveQueryEvent();
        }

        private Stream(DataRow dr)
        {

            MarkAsChild();
            // LoadProperty writes the value without rule checks or change tracking, so loading
            // from a row leaves nothing marked as edited.
            LoadProperty<int>(ApplicationIdProperty, (int)dr["application_id"]);
            LoadProperty<int>(IdProperty, (int)dr["stream_id"]);
            // The item name in database is not defined as nullable, but sometime 
            // a user puts empty string. To avoid unknown problems, we are 
            // storing a string for name. 
            string name = "Unnamed";
            // DBNull.ToString() gives an empty string, so both a null and an empty name end up as
            // "Unnamed", the same fallback the change handler uses.
            object val = dr["stream_name"];
            if (val != null && !String.IsNullOrEmpty(val.ToString()))
            {
                name = val.ToString();
            }
            LoadProperty<string>(NameProperty, name);
            // For a null date the property keeps its default of DateTime.MinValue, the same value
            // the change handler writes when a date becomes null.
            if (!dr.IsNull("previous_cyctime"))
            {
                LoadProperty<DateTime>(PreviousCycleTimeProperty, (DateTime)dr["previous_cyctime"]);
            }
            if (!dr.IsNull("complete_time"))
            {
                LoadProperty<DateTime>(CompleteTimeProperty, (DateTime)dr["complete_time"]);
            }
            string FlagFieldName = "complete_flag";//For bath cycle complete, V2.26
            // The flag column depends on the database version: when FloatCompare ranks DbVersion
            // below 2.26 (for example 2.25) the row is read from endofcycle_flag, otherwise (2.26
            // or later) from complete_flag.
            if (Utils.MathEx.FloatCompare(AnalyzerContext.Analyzer.DbVersion, 2.26f) < 0)
            {
                FlagFieldName = "endofcycle_flag";//For signal mode
            }
            // A null flag is read as false, which replaces the registered default of true.
            bool isComplete = !dr.IsNull(FlagFieldName) ? (bool)dr[FlagFieldName] : false;
            LoadProperty<bool>(IsCycleCompleteProperty, isComplete);
            // Alarm and Warning keep their registered default of 0 when the column is null.
            if (!dr.IsNull("curr_error"))
            {
                LoadProperty<int>(AlarmProperty, (int)dr["curr_error"]);
            }
            if (!dr.IsNull("curr_warning"))
            {
                LoadProperty<int>(WarningProperty, (int)dr["curr_warning"]);
            }
            if (!dr.IsNull("current_cyctime"))
            {
                LoadProperty<DateTime>(CycleTimeProperty, (DateTime)dr["current_cyctime"]);
            }
            // Existing object from database
            Source = ObjectSource.Database;
            // MarkOld flags the object as existing and clean, so it counts as a stored stream
            // before it starts following table changes.
            MarkOld();
            SubscribeActiveQueryEvent();
        }

        /// <summary>
        /// The handler is detached before base disposal; otherwise the shared table would keep
        /// calling into a disposed stream.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }

        #endregion

        #region "Property Declarations"

        /// <summary>
        /// ApplicationId and Id together identify the table row; the change handler matches rows on
        /// both.
        /// </summary>
        private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ApplicationId"));
        /// <summary>
        /// Get the Application Id
        /// </summary>
        public int ApplicationId
        {
            get
            {
                return GetProperty<int>(ApplicationIdProperty);
            }
            set
            {
                SetProperty<int>(ApplicationIdProperty, value);
            }
        }

        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(new PropertyInfo<int>("Id"));
        /// <summary>
        /// Get Stream Id
        /// </summary>
        public int Id
        {
            get
            {
                return GetProperty<int>(IdProperty);
            }
            set
            {
                SetProperty<int>(IdProperty, value);
            }
        }

        /// <summary>
        /// The registered default "Unnamed" matches the fallback used for empty or null names.
        /// </summary>
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name", "Name", "Unnamed"));
        /// <summary>
        /// Get the Name
        /// </summary>
        public string Name
        {
            get
            {
                return GetProperty<string>(NameProperty);
            }
            set
            {
                SetProperty<string>(NameProperty, value);
            }
        }

        private static PropertyInfo<DateTime> PreviousCycleTimeProperty = RegisterProperty<DateTime>(new PropertyInfo<DateTime>("PreviousCycleTime"));
        /// <summary>
        /// Get Previous CycleTime
        /// </summary>
        public DateTime PreviousCycleTime
        {
            get
            {
                return GetProperty<DateTime>(PreviousCycleTimeProperty);
            }
            // The setter is private, so outside this class only the row loader and the change
            // handler change this value.
            private set
            {
                SetProperty<DateTime>(PreviousCycleTimeProperty, value);
            }
        }

        
        private static PropertyInfo<DateTime> CompleteTimeProperty = RegisterProperty<DateTime>(new PropertyInfo<DateTime>("CompleteTime"));
        /// <summary>
        /// 2.26, Get Stream's complete time
        /// </summary>
        public DateTime CompleteTime
        {
            get
            {
                return GetProperty<DateTime>(CompleteTimeProperty);
            }
            private set
            {
                SetProperty<DateTime>(CompleteTimeProperty, value);
            }
        }


        /// <summary>
        /// The default of true applies only before loading; the DataRow constructor always loads an
        /// explicit value.
        /// </summary>
        private static PropertyInfo<bool> IsCycleCompleteProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IsCycleComplete", "IsCycleComplete", true));
        /// <summary>
        /// 2.26, Get IsCycleComplete
        /// </summary>
        public bool IsCycleComplete
        {
            get
            {
                return GetProperty<bool>(IsCycleCompleteProperty);
            }
            private set
            {
                SetProperty<bool>(IsCycleCompleteProperty, value);
            }
        }
        private static PropertyInfo<int> AlarmProperty = RegisterProperty<int>(new PropertyInfo<int>("Alarm", "Alarm", 0));
        /// <summary>
        /// Get: Alarm
        /// </summary>
        public int Alarm
        {
            get
            {
                return GetProperty<int>(AlarmProperty);
            }
            private set
            {
                SetProperty<int>(AlarmProperty, value);
            }
        }

        private static PropertyInfo<int> WarningProperty = RegisterProperty<int>(new PropertyInfo<int>("Warning", "Warning", 0));
        /// <summary>
        /// Get: Warning
        /// </summary>
        public int Warning
        {
            get
            {
                return GetProperty<int>(WarningProperty);
            }
            private set
            {
                SetProperty<int>(WarningProperty, value);
            }
        }

        private static PropertyInfo<DateTime> CycleTimeProperty = RegisterProperty<DateTime>(new PropertyInfo<DateTime>("CycleTime"));
        /// <summary>
        /// Get Stream CycleTime
        /// </summary>
        public DateTime CycleTime
        {
            get
            {
                return GetProperty<DateTime>(CycleTimeProperty);
            }
            private set
            {
                SetProperty<DateTime>(CycleTimeProperty, value);
            }
        }

        /// <summary>
        /// Memory for objects made by NewStream, Database for those made from a row; StreamList
        /// removes only Database streams when their row is deleted.
        /// </summary>
        private static PropertyInfo<ObjectSource> SourceProperty = RegisterProperty<ObjectSource>(new PropertyInfo<ObjectSource>("Source", "Source", ObjectSource.Memory));
        /// <summary>
        /// Get the source of the object
        /// </summary>
        public ObjectSource Source
        {
            get
            {
                return GetProperty<ObjectSource>(SourceProperty);
            }
            set
            {
                SetProperty<ObjectSource>(SourceProperty, value);
            }
        }
       #endregion

        #region "Event Handlers"

        /// <summary>
        /// The table is kept so that unsubscribing detaches from the same instance that was
        /// subscribed to.
        /// </summary>
        private DataTable _stream;
        private void SubscribeActiveQueryEvent()
        {
            // Without an analyzer or a connection there is no subscription, and the object does
            // not follow later table edits.
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _stream = AnalyzerContext.Analyzer.Connection.stream;
                // Removal with a new delegate works because delegates compare equal when they have
                // the same target and method.
                _stream.ColumnChanged += new DataColumnChangeEventHandler(stream_ColumnChanged);
            }
        }
        
        private void UnsubscribeActiveQueryEvent()
        {
            if (_stream != null)
            {
                _stream.ColumnChanged -= new DataColumnChangeEventHandler(stream_ColumnChanged);
                _stream = null;
            }
        }

        /// <summary>
        /// Called for every column change anywhere in the shared table, so it first filters to the
        /// row whose application_id and stream_id match this object.
        /// </summary>
        void stream_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!e.Row.IsNull("application_id") && (int)e.Row["application_id"] == this.ApplicationId
                && !e.Row.IsNull("stream_id") && (int)e.Row["stream_id"] == this.Id)
            {
                // Updates from Active Query should not mark the object dirty
                bool wasDirty = this.IsDirty;
                // A DBNull proposal maps to the property's empty value: "Unnamed",
                // DateTime.MinValue, false or 0.
                bool isNull = (e.ProposedValue.GetType() == typeof(System.DBNull));
                // Changes to other columns, including the key columns, are ignored. Both flag
                // column names are handled, so either schema version works.
                switch (e.Column.ColumnName)
                {
                    case "stream_name":
                        Name = isNull ? "Unnamed" : (string)e.ProposedValue;
                        break;
                    case "previous_cyctime":
                        SetProperty<DateTime>(PreviousCycleTimeProperty, isNull ? DateTime.MinValue : (DateTime)e.ProposedValue);
                        break;
                    case "complete_time":
                        SetProperty<DateTime>(CompleteTimeProperty, isNull ? DateTime.MinValue : (DateTime)e.ProposedValue);
                        break;
                    case "endofcycle_flag":
                    case "complete_flag":
                        IsCycleComplete = (isNull ? false : (bool)e.ProposedValue);
                        break;
                    case "curr_error":
                        Alarm = isNull ? 0 : (int)e.ProposedValue;
                        break;
                    case "curr_warning":
                        Warning = (isNull ? 0 : (int)e.ProposedValue);
                        break;
                    case "current_cyctime":
                        CycleTime = isNull ? DateTime.MinValue : (DateTime)e.ProposedValue;
                        break;
                }
                // Restores the clean state only when there were no pending edits. Example: a clean
                // stream sees curr_error change to 5; Alarm becomes 5 and IsDirty is false again.
                // A stream already edited by the user stays dirty.
                if (!wasDirty)
                {
                    MarkOld();
                }
            }
        }

        #endregion

        #region "Others"
        /// <summary>
        /// No business or authorization rules are registered.
        /// </summary>
        protected override void AddBusinessRules()
        {
        }

        protected override void AddAuthorizationRules()
        {
        }

        #endregion

    }

}
