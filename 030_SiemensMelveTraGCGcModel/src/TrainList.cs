/*
 * Holds the trains of one application as a CSLA child list mirrored from the train table.
 * GetTrainList loads, from an active query, the rows whose application_id equals the application's
 * Id, and then follows row additions and deletions for that application; NewTrainList creates an
 * empty list. AddNewTrain gives a new train the lowest unused Id and a default name built from it.
 */
using System;
using System.Linq;
using System.Data;

using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    public class TrainList : GcBusinessListBase<TrainList, Train>
    {
        #region Business Methods

        /// <summary>
        /// The application is taken from the list's parents, so the list must be attached to one; a
        /// train that gets Id 3 is named "Train(3)".
        /// </summary>
        public Train AddNewTrain()
        {
            GcApplication app = AnalyzerContext.GetParentApplication(this);

            Train newTrain = Train.NewTrain(app.Id);
            newTrain.Id = LowestTrainIdAvailable;
            newTrain.Name = String.Format("Train({0})", newTrain.Id); 
            this.Add(newTrain);
            return newTrain;
        }

        /// <summary>
        /// Returns null when no train has that Id.
        /// </summary>
        public Train GetTrain(int TrainId)
        {
            return this.FirstOrDefault(p => p.Id == TrainId);
        }

        /// <summary>
        /// Starts at 1 and climbs past every Id in use: for ids 1 and 2 it gives 3, and for ids 2
        /// and 3 it gives 1.
        /// </summary>
        internal int LowestTrainIdAvailable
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

        private TrainList(GcApplication app) 
        {
            MarkAsChild();
            // Without a connection or a train table, nothing is loaded or subscribed and the list
            // stays empty.
            if (_train == null  && AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null && AnalyzerContext.Analyzer.Connection.TableExist("train"))
                _train = AnalyzerContext.Analyzer.Connection.CreateActiveTable(AnalyzerContext.Analyzer.Connection.GetSelectAllSqlStatement("train"));
            if (_train != null)
            {
                // Change notifications are switched off for the bulk load and back on before the
                // table events are subscribed.
                this.RaiseListChangedEvents = false;
                Train ac;
                foreach (DataRow dr in _train.Rows)
                {
                    if ((int)dr["application_id"] == app.Id)
                    {
                        ac = Train.GetTrain(dr);
                        this.Add(ac);
                    }
                }
                this.RaiseListChangedEvents = true;
                SubscribeActiveQueryEvent();
            }
        }

        internal static TrainList GetTrainList(GcApplication app)
        {
            return new TrainList(app);
        }

        internal static TrainList NewTrainList()
        {
            return new TrainList();
        }

        private TrainList() 
        {
            MarkAsChild();
            SubscribeActiveQueryEvent();
        }
        #endregion //Factory Methods

        #region Active Query Event

        DataTable _train;
        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();
            if (_train != null)
            {
                _train.Dispose();
                _train = null;
            }
            base.Dispose(disposing);
        }

        private void SubscribeActiveQueryEvent()
        {
            if (_train != null)
            {
                _train.RowChanged += new DataRowChangeEventHandler(train_RowChanged);
                _train.RowDeleting += new DataRowChangeEventHandler(train_RowDeleting);
            }
        }

        private void UnsubscribeActiveQueryEvent()
        {
            if (_train != null)
            {
                _train.RowChanged -= new DataRowChangeEventHandler(train_RowChanged);
                _train.RowDeleting -= new DataRowChangeEventHandler(train_RowDeleting);
            }
        }

        private void train_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            switch (e.Action)
            {
                // Only added rows matter: rows for another application are skipped, and a train
                // whose Id is already present is not added a second time.
                case DataRowAction.Add:
                    DataRow dr = e.Row;
                    GcApplication app = AnalyzerContext.GetParentApplication(this);
                    if ((int)dr["application_id"] != app.Id)
                        return;

                    int trainId = (int)dr["Train_id"];
                    // see if it is already in the collection
                    if (this.FirstOrDefault(p => p.Id == trainId) != null)
                        break;
                    Train ac = Train.GetTrain(dr);
                    this.Add(ac);
                    break;
            }
        }

        /// <summary>
        /// Called before a row leaves the table; the train with that Id in this application is
        /// removed and disposed, and an unknown Id changes nothing.
        /// </summary>
        private void train_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            DataRow dr = e.Row;
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            if ((int)dr["application_id"] != app.Id)
                return;

            int trainId = (int)dr["train_id"];
            // see if it is already in the collection
            Train ac = this.FirstOrDefault(p => p.Id == trainId);
            if (ac != null)
            {
                this.RemoveWithoutUndo(ac);
                ac.Dispose();
            }
        }

        #endregion //Active Query Event

    }
}
