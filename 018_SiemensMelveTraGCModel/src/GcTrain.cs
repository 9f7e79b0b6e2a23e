/*
 * Tracks which hardware modules belong to a train using two structures: a lazily loaded child list
 * of train elements, and a hash set of (type, id) pairs used for membership checks. The private
 * TrainElementList property loads the list on first access and rebuilds the set from it, so each
 * method reaches the list before it touches the set. The typed overloads map each module class to
 * its TrainElementType and Id, then delegate to the type-and-id methods. Creation, fetch, save and
 * delete run through the CSLA data portal. Deletion clears the elements and registers the train
 * with the parent analyzer for deferred deletion, and DoDelete performs the database delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.Core;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    public partial class GcTrain
    {
        /// <summary>
        /// Each typed overload only picks the TrainElementType for its module class and passes the
        /// module's Id on.
        /// </summary>
        public GcTrainElement AssignModule(GcDetector x) { return AssignModule(TrainElementType.Detector, x.Id); }

        public GcTrainElement AssignModule(GcPressureController x) { return AssignModule(TrainElementType.Pressure, x.Id); }

        public GcTrainElement AssignModule(GcTemperatureController x) { return AssignModule(TrainElementType.Temperature, x.Id); }

        public GcTrainElement AssignModule(GcAnalogInput x) { return AssignModule(TrainElementType.Ai, x.Id); }

        public GcTrainElement AssignModule(GcAnalogOutput x) { return AssignModule(TrainElementType.Ao, x.Id); }

        public GcTrainElement AssignModule(GcDigitalInput x) { return AssignModule(TrainElementType.Di, x.Id); }

        public GcTrainElement AssignModule(GcDigitalOutput x) { return AssignModule(TrainElementType.Do, x.Id); }

        /// <summary>
        /// Assigning is idempotent. Calling AssignModule(TrainElementType.Detector, 5) twice
        /// returns the same element on the second call, and the list keeps a single entry for that
        /// pair.
        /// </summary>
        public GcTrainElement AssignModule(TrainElementType elementType, int modId)
        {
            // IsAssigned also forces the list to load, so the set is filled before the check and
            // before AddItem.
            if (IsAssigned(elementType, modId))
                return TrainElementList.FirstOrDefault(x => x.ElementType == elementType && x.ElementId == modId);
            else
            {
                var x = TrainElementList.AddItem();
                x.ElementType = elementType;
                x.ElementId = modId;
                // The set must mirror the list, or IsAssigned would report the new module as
                // unassigned.
                trainModules.Add(new Tuple<TrainElementType, int>(elementType, modId));
                return x;
            }
        }

        /// <summary>
        /// Each typed overload maps its module class to a TrainElementType and unassigns by the
        /// module's Id.
        /// </summary>
        public void UnassignModule(GcDetector x) { UnassignModule(TrainElementType.Detector, x.Id); }

        public void UnassignModule(GcPressureController x) { UnassignModule(TrainElementType.Pressure, x.Id); }

        public void UnassignModule(GcTemperatureController x) { UnassignModule(TrainElementType.Temperature, x.Id); }

        public void UnassignModule(GcAnalogInput x) { UnassignModule(TrainElementType.Ai, x.Id); }

        public void UnassignModule(GcAnalogOutput x) { UnassignModule(TrainElementType.Ao, x.Id); }

        public void UnassignModule(GcDigitalInput x) { UnassignModule(TrainElementType.Di, x.Id); }

        public void UnassignModule(GcDigitalOutput x) { UnassignModule(TrainElementType.Do, x.Id); }

        public void UnassignModule(TrainElementType elementType, int modId)
        {
            var trace = this.CS3Trace();
            // The list lookup comes first, as it loads the list and rebuilds the set on first
            // access; removing from the set whether or not a matching element exists keeps the two
            // in step. Unassigning a module that is not assigned does nothing and logs nothing.
            var y = TrainElementList.FirstOrDefault(x => x.ElementType == elementType && x.ElementId == modId);
            trainModules.Remove(new Tuple<TrainElementType, int>(elementType, modId));
            if (y != null)
            {
                TrainElementList.Remove(y);
                trace.Info(
                    Train => Name,
                    HW_Type => elementType,
                    HW_Id => modId
                    );
            }
        }

        /// <summary>
        /// The list is copied to an array before removal, because removing items while enumerating
        /// the list itself would break the enumeration. The log entry is written even when the
        /// train had no elements.
        /// </summary>
        public void UnassignAllModules()
        {
            var trace = this.CS3Trace();

            var y = TrainElementList.ToArray();
            foreach (var x in y) { TrainElementList.Remove(x); }
            // Clearing the set keeps it in step with the now empty list.
            trainModules.Clear();

            trace.Info(
                Train => Name
                );

        }

        /// <summary>
        /// A new array is built on each call, so adding or removing entries in it does not change
        /// the train's assignments. The element objects themselves are shared with the list.
        /// </summary>
        public GcTrainElement[] AssignedModules()
        {
            return TrainElementList.ToArray();
        }

        #region Override Methods

        public bool IsAssigned(object x)
        {
            return true;
        }

        public bool IsAssigned(GcDetector x) { return IsAssigned(TrainElementType.Detector, x.Id); }

        public bool IsAssigned(GcPressureController x) { return IsAssigned(TrainElementType.Pressure, x.Id); }

        public bool IsAssigned(GcTemperatureController x) { return IsAssigned(TrainElementType.Temperature, x.Id); }

        public bool IsAssigned(GcAnalogInput x) { return IsAssigned(TrainElementType.Ai, x.Id); }

        public bool IsAssigned(GcAnalogOutput x) { return IsAssigned(TrainElementType.Ao, x.Id); }

        public bool IsAssigned(GcDigitalInput x) { return IsAssigned(TrainElementType.Di, x.Id); }

        public bool IsAssigned(GcDigitalOutput x) { return IsAssigned(TrainElementType.Do, x.Id); }

        /// <summary>
        /// Membership is answered from the set, not by scanning the list.
        /// </summary>
        public bool IsAssigned(TrainElementType modType, int modId)
        {
            // Reading the property is needed only for its side effect. It loads the list and
            // rebuilds the set the first time, and without it a fetched train would find an empty
            // set and report false.
            var y = TrainElementList;
            return trainModules.Contains(new Tuple<TrainElementType, int>(modType, modId));
        }

        #endregion


        #region TrainElementList Helper Methods

        /// <summary>
        /// Holds one entry per assigned (type, id) pair. Tuple equality compares the values, so the
        /// same pair never appears twice. The set is replaced wholesale on the first list load.
        /// </summary>
        private HashSet<Tuple<TrainElementType, int>> trainModules = new HashSet<Tuple<TrainElementType, int>>();

        private GcTrainElementList TrainElementList
        {
            get
            {
                this.CS3Trace();

                // The field does not exist until the first read, so the load and the set rebuild
                // happen once per object.
                if (!FieldManager.FieldExists(trainElementListProperty))
                {
                    var lst = GcTrainElementList.GetTrainElementList(this);
                    LoadProperty(trainElementListProperty, lst);

                    // ElementId is read with .Value, so every loaded element must carry an id, or
                    // an InvalidOperationException is thrown here.
                    trainModules = new HashSet<Tuple<TrainElementType, int>>
                        (
                        from hw in lst
                        select new Tuple<TrainElementType, int>(hw.ElementType,
                                                                hw.ElementId.Value)
                        );
                }
                return GetProperty(trainElementListProperty);
            }
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Instances come only from the data portal through BuildTrain and CreateTrain.
        /// </summary>
        private GcTrain() { /* require use of factory methods */ }

        internal static GcTrain BuildTrain(GcAnalyzer analyzer, IDtoGcTrain elem)
        {
            return DataPortal.FetchChild<GcTrain>(analyzer, elem);
        }

        internal static GcTrain CreateTrain(GcAnalyzer analyzer, int nextId, int appId)
        {
            return DataPortal.CreateChild<GcTrain>(analyzer, nextId, appId);
        }

        /// <summary>
        /// Factory method. Creates a new <see cref="GcTrain"/> object.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, int id, int appId)
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // ParentAnalyzer must be set before any save or delete, because GetAccessor takes the
            // implementation and connection from it.
            ParentAnalyzer = analyzer;
            MarkAsChild();

            LoadProperty(applicationIdProperty, appId);
            LoadProperty(idProperty, id);
            // The default name is derived from the id: id 3 gives "Train-3".
            LoadProperty(nameProperty, "Train-" + id);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Factory method. Loads a <see cref="GcTrain"/> object from the database.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcTrain dto)
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // This is set for the same reason as in Child_Create: the accessor depends on it.
            ParentAnalyzer = analyzer;

            MarkAsChild();

            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(idProperty, dto.Id);
            LoadProperty(nameProperty, dto.Name);

            trace.Debug(msg => "End");
        }

        #endregion

        #region Data Access


        /// <summary>
        /// Update an existing <see cref="GcTrain"/> object in the database.
        /// </summary>
        protected void Child_Update()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            var accessor = GetAccessor();
            // The train itself is written first, then its element list is saved.
            accessor.UpdateObject(this);

            CheckedUpdateChild(trainElementListProperty);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Insert a new <see cref="GcTrain"/> object in the database.
        /// </summary>
        protected void Child_Insert()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            var accessor = GetAccessor();
            // The train row is inserted before its elements are saved.
            accessor.InsertObject(this);

            CheckedUpdateChild(trainElementListProperty);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Self deletes the <see cref="GcTrain"/> object from database.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // The elements are cleared and their changes pushed now. Removing the train row itself
            // is left to the parent analyzer's deferred deletion.
            TrainElementList.Clear();
            ParentAnalyzer.AddForDeferredDeletion(this);
            // The list was already loaded by the Clear call above, so ReadProperty finds it in
            // place.
            DataPortal.UpdateChild(ReadProperty(trainElementListProperty));

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Performs the actual database delete of the train row, separately from the element
        /// cleanup done in Child_DeleteSelf.
        /// </summary>
        public void DoDelete()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            var accessor = GetAccessor();
            accessor.DeleteObject(this);

            trace.Debug(msg => "End");
        }

        public int DeleteOrder { get { return 20; } }

        #endregion

        /// <summary>
        /// A new accessor is created on every call and bound to the parent analyzer's current
        /// connection. This fails if ParentAnalyzer has not been set.
        /// </summary>
        private IDtoGcTrainAccessor GetAccessor()
        {
            var result = (IDtoGcTrainAccessor)Lookup.CreateObject(typeof(IDtoGcTrainAccessor), ParentAnalyzer.Implementation);
            result.SetConnection(ParentAnalyzer.GetConnection());
            return result;
        }

    }
}
