/*
 * Holds the elements of one train as a CSLA child list. The list is filled once through the data
 * portal by querying an accessor with the train's id and application id, and builds each element
 * from its DTO. AddItem creates a new element under the parent train, giving it an id taken from a
 * shared random generator.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using BusinessLogic.Interfaces;
    using CommonUtilities;
    using Csla;

    /// <summary>
    /// Train Element List.  Train Elements are the individual units that comprise the procedure being used to capture Analyzer Operating Data
    /// </summary>
    [Serializable]
    public class GcTrainElementList : GcBusinessListBase<GcTrainElementList, GcTrainElement>
    {
        public int TrainId { get; set; }


        private static Random rd = new Random();

        #region Constructors

        /// <summary>
        /// Child_Fetch does not set TrainId, so it is assigned here after the fetch returns.
        /// </summary>
        internal static GcTrainElementList GetTrainElementList(GcTrain train)
        {
            GcTrainElementList train_elements = DataPortal.FetchChild<GcTrainElementList>(train);
            train_elements.TrainId = train.Id;
            return train_elements;
        }

        private GcTrainElementList() { }

        #endregion


        #region Add

        public GcTrainElement AddItem()
        {
            // The new element needs the train and its analyzer, since Child_Create copies
            // ParentAnalyzer from it; without them nothing is added and null is returned.
            GcTrain myParent = this.Parent as GcTrain;
            if (myParent == null || myParent.ParentAnalyzer == null)
                return null;

            int lastId;
            // Random.Next returns a non-negative int; the generator is static, so all lists draw
            // from the same sequence.
            lastId = rd.Next();

            GcTrainElement item = GcTrainElement.CreateTrainElement(myParent, lastId);
            this.Add(item);
            return item;
        }

        #endregion


        #region Data Access

        private void Child_Fetch(GcTrain train)
        {
            IDtoGcTrainElementAccessor accessor = (IDtoGcTrainElementAccessor)Lookup.CreateObject(typeof(IDtoGcTrainElementAccessor), train.ParentAnalyzer.Implementation);
            accessor.SetConnection(train.ParentAnalyzer.GetConnection());
            DtoGcTrainElementCriteria criteria = new DtoGcTrainElementCriteria() { TrainId = train.Id, ApplicationId = train.ApplicationId };
            IList<IDtoGcTrainElement> e = accessor.QueryList(criteria);
            // List-changed events are switched off during the bulk load so listeners do not get
            // one event per added element, then switched back on.
            RaiseListChangedEvents = false;
            foreach (IDtoGcTrainElement c in e)
            {
                GcTrainElement type = GcTrainElement.BuildTrainElement(train.ParentAnalyzer, c);
                this.Add(type);
            }
            RaiseListChangedEvents = true;
        }

        #endregion
    }
}
