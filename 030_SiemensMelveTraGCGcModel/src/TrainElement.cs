/*
 * Represents one train element as a CSLA child business object keyed by application, train and
 * element Id, carrying an element type and a reference Id. NewTrainElement builds a new instance
 * from the two ids, while GetTrainElement builds one from a train_element DataRow, loading the
 * values directly and marking it old. Each instance also opens its own active query over the whole
 * train_element table and listens for column changes, copying any change to its own row into its
 * properties without leaving a clean object dirty. Dispose detaches the handler and releases that
 * table.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;

using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;

namespace Siemens.MelveTra.GC.GcModel
{
    public class TrainElement : GcBusinessBase<TrainElement>
    {
        #region Business Properties
        private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ApplicationId"));
        public int ApplicationId
        {
            get { return GetProperty(ApplicationIdProperty); }
            set { SetProperty(ApplicationIdProperty, value); }
        }

        private static PropertyInfo<int> TrainIdProperty = RegisterProperty<int>(new PropertyInfo<int>("TrainId"));
        public int TrainId
        {
            get { return GetProperty(TrainIdProperty); }
            set { SetProperty(TrainIdProperty, value); }
        }

        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(new PropertyInfo<int>("Id"));
        public int Id
        {
            get { return GetProperty(IdProperty); }
            set { SetProperty(IdProperty, value); }
        }

        /// <summary>
        /// Defaults to TrainElementType.Method, which is also what a null element_type column or a
        /// DBNull update produces.
        /// </summary>
        private static PropertyInfo<TrainElementType> ElementTypeProperty = RegisterProperty<TrainElementType>(new PropertyInfo<TrainElementType>("ElementType", "Element Type", TrainElementType.Method));
        public TrainElementType ElementType
        {
            get { return GetProperty(ElementTypeProperty); }
            set { SetProperty(ElementTypeProperty, value); }
        }

        private static PropertyInfo<int> ElementReferenceIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ReferenceId"));
        public int ElementReferenceId
        {
            get { return GetProperty(ElementReferenceIdProperty); }
            set { SetProperty(ElementReferenceIdProperty, value); }
        }
        #endregion //Business Properties

        #region Factory Methods

        internal static TrainElement NewTrainElement(int appId, int trainId)
        {
            return new TrainElement(appId, trainId);
        }

         internal static TrainElement GetTrainElement(DataRow dr)
        {
            return new TrainElement(dr);
        }

        /// <summary>
        /// The ids go through the setters before MarkNew flags the object as new; the element Id is
        /// not set here, so callers such as TrainElementList assign it afterwards.
        /// </summary>
        private TrainElement(int appId, int trainId)
        {
            MarkAsChild();
            ApplicationId = appId;
            TrainId = trainId;
            this.MarkNew();
            SubscribeActiveQueryEvent();
        }

        private TrainElement()
        {
            MarkAsChild();
            this.MarkNew();
            SubscribeActiveQueryEvent();
        }

        /// <summary>
        /// LoadProperty bypasses the setters, and null columns are skipped so they keep their
        /// defaults (Method and 0); MarkOld then records the object as persisted and clean.
        /// </summary>
        private TrainElement(DataRow dr)
        {
            MarkAsChild();
            LoadProperty(ApplicationIdProperty, (int)dr["application_id"]);
            LoadProperty(TrainIdProperty, (int)dr["train_id"]);
            LoadProperty(IdProperty, (int)dr["element_id"] );
            if (!dr.IsNull("element_type"))
                LoadProperty(ElementTypeProperty, (TrainElementType)dr["element_type"]);
            if (!dr.IsNull("element_reference_id"))
                LoadProperty(ElementReferenceIdProperty, (int)dr["element_reference_id"]);
            this.MarkOld();
            SubscribeActiveQueryEvent();
        }
        #endregion //Factory Methods

        #region Active Query Event

        DataTable _train_element;
        /// <summary>
        /// The handler is detached before the table is disposed, and the field is cleared so a
        /// second Dispose finds nothing to release.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();
            if (_train_element != null)
            {
                _train_element.Dispose();
                _train_element = null;
            }
            base.Dispose(disposing);
        }

        private void SubscribeActiveQueryEvent()
        {
            // The table is created only once and only when an analyzer connection exists; without
            // one the object still works but never receives updates.
            if (_train_element == null && AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
                _train_element = AnalyzerContext.Analyzer.Connection.CreateActiveTable(AnalyzerContext.Analyzer.Connection.GetSelectAllSqlStatement("train_element"));
            if( _train_element != null)
                _train_element.ColumnChanged += new DataColumnChangeEventHandler(train_element_ColumnChanged);

        }
        private void UnsubscribeActiveQueryEvent()
        {
            if (_train_element != null)
                _train_element.ColumnChanged -= new DataColumnChangeEventHandler(train_element_ColumnChanged);
        }
        /// <summary>
        /// Fires for a column change in any row, so the three key columns must match this object's
        /// ids before anything is applied; columns other than element_type and element_reference_id
        /// are ignored.
        /// </summary>
        private void train_element_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!e.Row.IsNull("application_id") && (int)e.Row["application_id"] == this.ApplicationId &&
                !e.Row.IsNull("train_id") && (int)e.Row["train_id"] == this.TrainId &&
                !e.Row.IsNull("element_id") && (int)e.Row["element_id"] == this.Id)
            {
                // The setters below mark the object dirty, so the prior state is remembered: a
                // clean object is returned to clean after taking the stored value, while one with
                // unsaved edits stays dirty.
                bool oldDirtyState = this.IsDirty;
                // A DBNull proposed value maps to the property default, Method for the type and 0
                // for the reference Id.
                bool isEmpty = (e.ProposedValue.GetType() == typeof(System.DBNull));
                switch (e.Column.ColumnName)
                {
                    case "element_type":
                        ElementType = isEmpty ? TrainElementType.Method : (TrainElementType)e.ProposedValue;
                        break;
                    case "element_reference_id":
                        ElementReferenceId = isEmpty ? 0 : (int)e.ProposedValue;
                      break;
                }
                if (oldDirtyState == false)
                    MarkOld();
            }
        }
        #endregion //Active Query Event
    }
}
