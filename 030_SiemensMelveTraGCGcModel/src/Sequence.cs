/*
 * Represents one sequence row of an application as a CSLA child business object, built either
 * empty in memory or from a database row. It writes itself back through SQL builders run on the
 * analyzer's shared database connection. Its list of stream/method pairs is loaded lazily on first
 * access: it is created empty for new objects and fetched for persisted ones, and Insert writes
 * the row before each child. While alive, it listens for column changes on the analyzer's shared
 * sequence table and takes name edits for its own row; Dispose detaches that handler.
 */
using System;
using Csla;
using System.Data;
using System.Reflection;
using Siemens.MelveTra.GC.DbAccess;
using Common;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class Sequence : ObjectBase.GcBusinessBase<Sequence>
    {
        #region private fields
        /// <summary>
        /// Holds the analyzer's shared sequence table while subscribed, so the same table can later
        /// be unsubscribed; it is null when no analyzer connection existed or after Dispose.
        /// </summary>
        private DataTable _sequence = null;
        #endregion

        #region PropertyInfo
        private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ApplicationId"));
        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(new PropertyInfo<int>("Id"));
        /// <summary>
        /// The "Unnamed" default matches the fallback used when a database row or a column change
        /// has an empty or null name.
        /// </summary>
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name", "Name", "Unnamed"));
        private static PropertyInfo<SequenceType> SequenceTypeProperty = RegisterProperty<SequenceType>(new PropertyInfo<SequenceType>("SequenceType", "Sequence Type", SequenceType.ProcessAndCalibration));
        private static PropertyInfo<bool> StopAtEndProperty = RegisterProperty<bool>(new PropertyInfo<bool>("StopAtEnd", "Stop at end", false));
        private static PropertyInfo<StreamMethodPairList> StreamMethodPairListProperty = RegisterProperty<StreamMethodPairList>(new PropertyInfo<StreamMethodPairList>("StreamMethodPairList"));
        private static PropertyInfo<ObjectSource> SourceProperty = RegisterProperty<ObjectSource>(new PropertyInfo<ObjectSource>("Source", "Source", ObjectSource.Memory));
        private static PropertyInfo<string> FileNameProperty = RegisterProperty<string>(new PropertyInfo<string>("FilePath", "FileName", string.Empty));
        #endregion

        #region Properties
        public int ApplicationId
        {
            get { return GetProperty<int>(ApplicationIdProperty); }
            set { SetProperty<int>(ApplicationIdProperty, value); }
        }
        public int Id
        {
            get { return GetProperty<int>(IdProperty); }
            set { SetProperty<int>(IdProperty, value); }
        }
        public string Name
        {
            get { return GetProperty<string>(NameProperty); }
            set { SetProperty<string>(NameProperty, value); }
        }
        public SequenceType SequenceType
        {
            get { return GetProperty<SequenceType>(SequenceTypeProperty); }
            set { SetProperty<SequenceType>(SequenceTypeProperty, value); }
        }
        public Boolean StopAtEnd
        {
            get { return GetProperty<bool>(StopAtEndProperty); }
            set { SetProperty<bool>(StopAtEndProperty, value); }
        }
        public StreamMethodPairList StreamMethodPairList
        {
            get
            {
                // The list is created on first read, not in a constructor. The branch below
                // depends on IsNew: an object from NewSequence gets an empty list, and one built
                // from a DataRow loads its pairs using this sequence's keys.
                if (!FieldExistsAndIsNotNull(StreamMethodPairListProperty))
                {
                    if (this.IsNew)
                        LoadProperty<StreamMethodPairList>(StreamMethodPairListProperty, StreamMethodPairList.NewSequenceEntries());
                    else
                        LoadProperty<StreamMethodPairList>(StreamMethodPairListProperty, StreamMethodPairList.GetStreamMethodPairs(this));
                }
                return GetProperty<StreamMethodPairList>(StreamMethodPairListProperty);
            }
        } // end StreamMethodPairList
        public ObjectSource Source
        {
            get { return GetProperty<ObjectSource>(SourceProperty); }
            set { SetProperty<ObjectSource>(SourceProperty, value); }
        }
        public string FilePath
        {
            get { return GetProperty<string>(FileNameProperty); }
            private set { SetProperty<string>(FileNameProperty, value); }
        }
        #endregion

        #region Methods

        public void Insert()
        {
            DbAccess.SqlInsertBuilder queryBuilder = new SqlInsertBuilder("sequence");
            queryBuilder.AddValueField("application_id", ApplicationId);
            queryBuilder.AddValueField("id", Id);
            queryBuilder.AddValueField("name", Name);
            queryBuilder.AddValueField("type", (int)SequenceType);
            queryBuilder.AddValueField("stopatend", StopAtEnd);
            // The sequence row is written before its children, so each pair is inserted after the
            // row it belongs to exists; reading StreamMethodPairList here may itself trigger the
            // lazy load.
            AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery(queryBuilder);
            // insert children
            foreach (var item in StreamMethodPairList)
                item.Insert();
        } // end Insert

        /// <summary>
        /// Only the sequence row matching both application_id and id is targeted; the stream/method
        /// pair children are not touched here.
        /// </summary>
        public override void Delete()
        {
            DbAccess.SqlDeleteBuilder queryBuilder = new SqlDeleteBuilder("sequence");
            queryBuilder.AddValueArgument("application_id", ApplicationId);
            queryBuilder.AddValueArgument("id", Id);
            AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery(queryBuilder.ToString());
        } // end Delete

        public void SetAsActiveSequence()
        {
            // Active sequence is a field in the application table with an application_id as the key
            // so if we wish to set a sequence to active, we need to update the application_id and active_sequence fields 
            // in the application table with the right data
            DbAccess.SqlUpdateBuilder queryBuilder = new DbAccess.SqlUpdateBuilder("application");
            // Per the existing comment, the true flag marks application_id as the key that selects
            // the row, and the false fields are the values being set.
            queryBuilder.AddValueField("application_id", ApplicationId, true);
            //sequence is the key within the application (if we were to make them two separate columns this would look different)
            queryBuilder.AddValueField("active_sequence", Id, false);
            AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery(queryBuilder.ToString());

            // The analyzer version is rounded to float and compared with 2.15; only when it is
            // equal or higher is active_app also set to this application's id in a second update
            // on the same row.
            if (MathEx.FloatCompare(MathEx.RoundToFloat(AnalyzerContext.Analyzer.Version), 2.15f) >= 0)
            {
                queryBuilder = new DbAccess.SqlUpdateBuilder("application");
                queryBuilder.AddValueField("application_id", ApplicationId, true);
                queryBuilder.AddValueField("active_app", ApplicationId, false);
                AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery(queryBuilder.ToString());
            }
        } // end SetAsActiveSequence

        public void SetAsAutocalibrationSequence()
        {
            // Nothing is written when the analyzer version is below 2.15, so on such analyzers
            // this call has no effect. Otherwise autocal_app and autocal_seq are both set in one
            // update.
            if (MathEx.FloatCompare(MathEx.RoundToFloat(AnalyzerContext.Analyzer.Version), 2.15f) >= 0)
            {
                DbAccess.SqlUpdateBuilder queryBuilder = new DbAccess.SqlUpdateBuilder("application");
                queryBuilder.AddValueField("application_id", ApplicationId, true);
                queryBuilder.AddValueField("autocal_app", ApplicationId, false);
                queryBuilder.AddValueField("autocal_seq", Id, false);
                AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery(queryBuilder.ToString());
            }
        } // end SetAsAutocalibrationSequence

        #endregion

        #region factory methods        
        public static Sequence NewSequence()
        {
            // Gives ApplicationId -1 until a caller assigns the owning application.
            return new Sequence(-1);
        }

        internal static Sequence NewSequence(int appId)
        {
            return new Sequence(appId);
        }

        internal static Sequence GetSequence(DataRow dr)
        {
            return new Sequence(dr);
        }
        #endregion

        #region constructors
        /// <summary>
        /// Subscribes without setting any field, so all properties keep their registered defaults.
        /// </summary>
        private Sequence()
        {
            MarkAsChild();
            SubscribeActiveQueryEvent();
        }

        private Sequence(int appId)
        {
            MarkAsChild();
            ApplicationId = appId;
            Source = ObjectSource.Memory;
            // Assigning ApplicationId and Source through SetProperty marks the object dirty.
            // MarkAllClean clears that, and MarkNew then flags it as new so the list getter
            // creates an empty list.
            MarkAllClean();
            MarkNew();
            SubscribeActiveQueryEvent();
        }

        /// <summary>
        /// Expects a row with application_id, id, name, type and stopatend columns; application_id,
        /// id and type are cast directly, so a DBNull there throws.
        /// </summary>
        private Sequence(DataRow dr)
        {
            MarkAsChild();
            LoadProperty<int>(ApplicationIdProperty, (int)(dr["application_id"]));
            LoadProperty<int>(IdProperty, (int)(dr["id"]));
            // A null or empty name column becomes "Unnamed"; for example, an empty string in the
            // row yields Name "Unnamed" rather than "".
            string name = "Unnamed";
            object n = dr["name"];
            if (n != null && !String.IsNullOrEmpty(n.ToString()))
            {
                name = n.ToString();
            }
            LoadProperty<string>(NameProperty, name);
            LoadProperty<SequenceType>(SequenceTypeProperty, (SequenceType)(dr["type"]));
            // A DBNull stopatend loads as false instead of failing the bool cast.
            LoadProperty<bool>(StopAtEndProperty, !dr.IsNull("stopatend") ? (bool)(dr["stopatend"]) : false);
            Source = ObjectSource.Database;
            // MarkOld makes IsNew false and clears the dirty state left by setting Source, so the
            // list getter fetches existing pairs from storage.
            MarkOld();
            SubscribeActiveQueryEvent();
        }
        #endregion

        #region events

        protected override void Dispose(bool disposing)
        {
            // Detaching is needed because the shared table holds a reference to this object
            // through the handler and would keep calling it after disposal.
            UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }
        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                // The table is shared by every Sequence instance, so each change to any sequence
                // row reaches every subscribed object; the handler filters by key.
                _sequence = AnalyzerContext.Analyzer.Connection.sequence;
                _sequence.ColumnChanged += sequence_ColumnChanged;
            }
        }

        private void UnsubscribeActiveQueryEvent()
        {
            if (_sequence != null)
            {
                _sequence.ColumnChanged -= sequence_ColumnChanged;
                _sequence = null;
            }
        }

        /// <summary>
        /// Reacts only to rows whose application_id and id both match this object; rows with a null
        /// key column are skipped before the casts. Only the name column is applied: a DBNull
        /// proposed value sets "Unnamed", and any other value is cast to string and assigned
        /// through the setter, which marks this object dirty.
        /// </summary>
        private void sequence_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!e.Row.IsNull("application_id") && !e.Row.IsNull("id") &&
                (int)e.Row["application_id"] == this.ApplicationId &&
                (int)e.Row["id"] == this.Id)
            {
                bool isNull = e.ProposedValue.GetType() == typeof(DBNull);
                switch (e.Column.ColumnName)
                {
                    case "name":
                        this.Name = isNull ? "Unnamed" : (string)(e.ProposedValue);
                        break;
                }
            }
        }
        #endregion
    } // end class
} // end namespace
