/*
 * Holds the elements of one train as a CSLA child list kept in step with the train_element table.
 * GetTrainElementList loads the matching rows from an active query and then listens for row
 * additions and deletions, adding or removing elements as the table changes; NewTrainElementList
 * builds an empty list with no table. AddNewTrainElement creates an element for the ancestor
 * application and Train with the lowest unused Id. BelongToSameTrain decides which rows belong to
 * this list.
 */
using System;
using System.Linq;
using System.Data;

using Csla;
using Csla.Core;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    public class TrainElementList : GcBusinessListBase<TrainElementList, TrainElement>
    {
        #region Business Methods
        /// <summary>
        /// The ids come from the parent application and from the Train found among the ancestors,
        /// so the list must already sit under both.
        /// </summary>
        public TrainElement AddNewTrainElement()
        {
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            Train train = ((IChild)this).GetAncestor(typeof(Train)) as Train;

            TrainElement newElement = TrainElement.NewTrainElement(app.Id, train.Id);
            newElement.Id = LowestTrainElementIdAvailable;
            this.Add(newElement);
            return newElement;
        }


        /// <summary>
        /// Counts up from 1 to the first Id that no element uses: with ids 1, 2 and 4 present it
        /// returns 3, and with an empty list it returns 1; each step scans the whole list.
        /// </summary>
        internal int LowestTrainElementIdAvailable
        {
            get
            {
                int id = 1;
                while (this.FirstOrDefault(p => p.Id == id) != null)
                    id++;

                return id;
            }
        }

        #endregion //Business Methods

        #region Factory Methods

        private TrainElementList(Train train)
        {
            MarkAsChild();
            // The active table is opened only when an analyzer connection exists and the
            // train_element table is present; otherwise the list stays empty and never subscribes.
            if (_train_element == null && AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null && AnalyzerContext.Analyzer.Connection.TableExist("train_element"))
                _train_element = AnalyzerContext.Analyzer.Connection.CreateActiveTable(AnalyzerContext.Analyzer.Connection.GetSelectAllSqlStatement("train_element"));
            if (_train_element != null)
            {
                // Notifications are off while the rows are added and are switched back on before
                // the table events are subscribed.
                this.RaiseListChangedEvents = false;
                TrainElement trainElement;
                foreach (DataRow dr in _train_element.Rows)
                {
                    if (BelongToSameTrain(dr, train))
                    {
                        trainElement = TrainElement.GetTrainElement(dr);
                        this.Add(trainElement);
                    }
                }
                this.RaiseListChangedEvents = true;
                SubscribeActiveQueryEvent();
            }
        }

        internal static TrainElementList GetTrainElementList(Train train)
        {
            return new TrainElementList(train);
        }

        internal static TrainElementList NewTrainElementList()
        {
            return new TrainElementList();
        }

        private TrainElementList() 
        {
            MarkAsChild();
        }
        #endregion //Factory Methods

        #region Active Query Event

        DataTable _train_element;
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
            if (_train_element != null)
            {
                _train_element.RowChanged += new DataRowChangeEventHandler(train_element_RowChanged);
                _train_element.RowDeleting += new DataRowChangeEventHandler(train_element_RowDeleting);
            }
        }

        private void UnsubscribeActiveQueryEvent()
        {
            if (_train_element != null)
            {
                _train_element.RowChanged -= new DataRowChangeEventHandler(train_element_RowChanged);
                _train_element.RowDeleting -= new DataRowChangeEventHandler(train_element_RowDeleting);
            }
        }

        private void train_element_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            switch (e.Action)
            {
                // Only added rows are handled: a row for another train is ignored, and an element
                // whose Id is already in the list is not added again, so the same element never
                // appears twice.
                case DataRowAction.Add:
                    DataRow dr = e.Row;
                    Train train = ((IChild)this).GetAncestor(typeof(Train)) as Train;

                    if (!BelongToSameTrain(dr, train))
                        return;

                    int elementId = (int)dr["element_id"];
                    // see if it is already in the collection
                    if (this.FirstOrDefault(p => p.Id == elementId) != null)
                        break;
                    TrainElement te = TrainElement.GetTrainElement(dr);
                    this.Add(te);
                    break;
            }
        }

        /// <summary>
        /// Runs before a row is deleted from the table; a row for another train, or an element not
        /// in the list, leaves the list unchanged.
        /// </summary>
        private void train_element_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            DataRow dr = e.Row;
            Train train = ((IChild)this).GetAncestor(typeof(Train)) as Train;
            if (!BelongToSameTrain(dr, train))
                return;

            int elementId = (int)dr["element_id"];
            // see if it is already in the collection
            TrainElement te = this.FirstOrDefault(p => p.Id == elementId);
            if (te != null)
            {
                // The matching element is removed and then disposed, which also releases its own
                // train_element table.
                this.RemoveWithoutUndo(te);
                te.Dispose();
            }
        }
        #endregion //Active Query Event
        /// <summary>
        /// A row belongs here when its application_id and train_id equal the Train's ApplicationId
        /// and Id; element_id is not compared.
        /// </summary>
        private bool BelongToSameTrain(DataRow dr, Train train)
        {
            if ((int)dr["application_id"] == train.ApplicationId && (int)dr["train_id"] == train.Id)
                return true;
            return false;
        }
    }
}
