using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Train business object holds the state of a train row and its list of train elements.
    /// </summary>
    public class Train : GcBusinessBase<Train>
    {
        #region "Properties"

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
        /// Get Train Id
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

        private static PropertyInfo<TrainElementList> TrainElementListProperty = RegisterProperty<TrainElementList>(new PropertyInfo<TrainElementList>("TrainElementList"));
        /// <summary>
        /// Get the List of Train elements
        /// </summary>
        public TrainElementList TrainElementList
        {
            // The element list is created on first read: an empty list for a new train, or one
            // loaded for this train when it came from the database.
            get
            {
                if (!FieldExistsAndIsNotNull(TrainElementListProperty))
                {
                    if (IsNew)
                    {
                        LoadProperty<TrainElementList>(TrainElementListProperty, TrainElementList.NewTrainElementList());
                    }
                    else
                    {
                        LoadProperty<TrainElementList>(TrainElementListProperty, TrainElementList.GetTrainElementList(this));
                    }
                }
                return GetProperty<TrainElementList>(TrainElementListProperty);
            }
        }

        public TrainElement GetElement(TrainElementType elementType, int elementReferenceId)
        {
            return this.TrainElementList.FirstOrDefault(p => (int)p.ElementType == (int)elementType && p.ElementReferenceId == elementReferenceId);
        }

        public List<int> GetElementIdList(TrainElementType elementType)
        {
            return (this.TrainElementList.Where(p => (int)p.ElementType == (int)elementType)).Select<TrainElement, int>(p => (p.Id)).ToList<int>();
        }
        #endregion

        #region "Constructors"

        /// <summary>
        /// Create a new unsaved, child Train object.
        /// </summary>
        internal static Train NewTrain(int appId)
        {
            return new Train(appId);
        }

        internal static Train GetTrain(DataRow dr)
        {
            return new Train(dr);
        }

        private Train(int appId)
        {
            MarkAsChild();

            // New objects are not loaded from server-side data portal.
            // We must set the application id & id with a proper value.
            ApplicationId = appId;

            MarkAllClean();
            MarkNew();
            // Subscribe to the active query changed event to update any changes on the underlying datat.
            SubscribeActiveQueryEvent();
        }

        /// <summary>
        /// Builds a train from a row of the train table; application_id and train_id must be
        /// non-null ints.
        /// </summary>
        private Train(DataRow dr)
        {

            MarkAsChild();
            LoadProperty<int>(ApplicationIdProperty, (int)dr["application_id"]);
            LoadProperty<int>(IdProperty, (int)dr["train_id"]);
            // The item name in database is not defined as nullable, but sometime 
            // a user puts empty string. To avoid unknown problems, we are 
            // storing a string for name. 
            string name = "Unnamed";
            object val = dr["train_name"];
            // A null or empty name falls back to "Unnamed", the same as for streams.
            if (val != null && !String.IsNullOrEmpty(val.ToString()))
            {
                name = val.ToString();
            }
            LoadProperty<string>(NameProperty, name);

            // Existing object from database
            MarkOld();
            SubscribeActiveQueryEvent();
        }

        /// <summary>
        /// Disposes the element list only if it was already created; reading the TrainElementList
        /// property unguarded would create one just to dispose it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (FieldExistsAndIsNotNull(TrainElementListProperty))
            {
                TrainElementList.Dispose();
            }

            UnsubscribeActiveQueryEvent();
            // Each train owns the active table it created, so it disposes that table here instead
            // of only detaching from it.
            if (_train != null)
            {
                _train.Dispose();
                _train = null;
            }


            base.Dispose(disposing);
        }
        #endregion

        #region "Event Handlers"

        private DataTable _train;
        private void SubscribeActiveQueryEvent()
        {
            // Unlike Stream, each Train opens its own active table over the whole train table, and
            // only when that table exists. Without the table the train gets no live updates.
            if (_train == null && AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null && AnalyzerContext.Analyzer.Connection.TableExist("train"))
            {
                _train = AnalyzerContext.Analyzer.Connection.CreateActiveTable(AnalyzerContext.Analyzer.Connection.GetSelectAllSqlStatement("train"));
            }
            if (_train != null)
            {
                _train.ColumnChanged += new DataColumnChangeEventHandler(train_ColumnChanged);
            }
        }
        
        private void UnsubscribeActiveQueryEvent()
        {
            if (_train != null)
            {
                _train.ColumnChanged -= new DataColumnChangeEventHandler(train_ColumnChanged);
            }
        }

        /// <summary>
        /// Matches on application_id and train_id because the active table holds all trains. Only
        /// the name is kept in sync, and a null name becomes "Unnamed".
        /// </summary>
        void train_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!e.Row.IsNull("application_id") && (int)e.Row["application_id"] == this.ApplicationId
                && !e.Row.IsNull("train_id") && (int)e.Row["train_id"] == this.Id)
            {
                // Updates from Active Query should not mark the object dirty
                bool wasDirty = this.IsDirty;
                bool isNull = (e.ProposedValue.GetType() == typeof(System.DBNull));
                switch (e.Column.ColumnName)
                {
                    case "train_name":
                        Name = isNull ? "Unnamed" : (string)e.ProposedValue;
                        break;
                }
                // As for Stream, a change from the table leaves a clean train clean and keeps a
                // dirty train dirty.
                if (!wasDirty)
                {
                    MarkOld();
                }
            }
        }

        #endregion
    }

}
