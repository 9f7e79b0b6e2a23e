/*
 * Represents one step of a train as a CSLA child object: its application, train and own ids, an
 * element type, an optional element id that points at one item in the parent application's
 * hardware lists, and a name. Instances come only from the two factory methods, which go through
 * DataPortal into Child_Create or Child_Fetch; both set ParentAnalyzer, which every later data
 * call depends on. Insert and update pass the object itself as the DTO to an accessor built from
 * ParentAnalyzer. Deletion is two-phase: Child_DeleteSelf only registers the element with the
 * analyzer, and DoDelete later performs the actual delete. MyName resolves the referenced hardware
 * item lazily and shows its name.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using System.Linq;

    using Csla;
    using Csla.Core;

    using CommonUtilities;
    using BusinessLogic.Interfaces;

    /// <summary>
    /// Train Element object.  Train Elements are the individual units that comprise the procedure being used to capture Analyzer Operating Data
    /// </summary>
    [Serializable]
    public class GcTrainElement : GcBusinessBase<GcTrainElement>, IDtoGcTrainElement, IDeferredDeletion
    {
        #region Properties

        /// <summary>
        /// ApplicationId and TrainId tie the element to its owning train; Id is the element's own
        /// key, taken from the caller's nextId on create or from the DTO on fetch.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        private static PropertyInfo<int> trainIdProperty = RegisterProperty<int>(o => o.TrainId);
        public int TrainId
        {
            get { return GetProperty(trainIdProperty); }
            set { SetProperty(trainIdProperty, value); }
        }

        private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        private static PropertyInfo<TrainElementType> elementTypeProperty = RegisterProperty<TrainElementType>(o => o.ElementType);
        public TrainElementType ElementType
        {
            get { return GetProperty(elementTypeProperty); }
            set { SetProperty(elementTypeProperty, value); proxiedObject = null; }
        }

        private static PropertyInfo<int?> elementIdProperty = RegisterProperty<int?>(o => o.ElementId);
        /// <summary>
        /// This identifes the specific instrument onbject that is being references
        /// </summary>
        public int? ElementId
        {
            get { return GetProperty(elementIdProperty); }
            set { SetProperty(elementIdProperty, value); proxiedObject = null; }
        }

        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(c => c.Name);
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }



        #endregion


        private object proxiedObject;

        /// <summary>
        /// Resolves the hardware item this step points to, matching ElementType to the hardware
        /// list and ElementId to the item's Id. Returns null for TrainElementType.NULL, for any
        /// type not listed, or when no item in that list has a matching Id.
        /// </summary>
        public object ProxiedObject()
        {
            // The hardware lists are read before the type is checked, so ParentApplication is
            // accessed even when ElementType is TrainElementType.NULL.
            GcApplicationHardware applicationHardware = ParentApplication.ApplicationHardware;
            // ElementId is compared as int?; while it is null, no hardware Id equals it, so every
            // case returns null and MyName shows an empty string.
            switch (this.ElementType)
            {
                case TrainElementType.Ai:
                    return (from hw in applicationHardware.AnalogInputList where hw.Id == this.ElementId select hw).FirstOrDefault();
                case TrainElementType.Ao:
                    return (from hw in applicationHardware.AnalogOutputList where hw.Id == this.ElementId select hw).FirstOrDefault();
                case TrainElementType.Di:
                    return (from hw in applicationHardware.DigitalInputList where hw.Id == this.ElementId select hw).FirstOrDefault();
                case TrainElementType.Do:
                    return (from hw in applicationHardware.DigitalOutputList where hw.Id == this.ElementId select hw).FirstOrDefault();
                case TrainElementType.Temperature:
                    return (from hw in applicationHardware.TemperatureControllerList where hw.Id == this.ElementId select hw).FirstOrDefault();
                case TrainElementType.Detector:
                    return (from hw in applicationHardware.DetectorList where hw.Id == this.ElementId select hw).FirstOrDefault();
                case TrainElementType.Pressure:
                    return (from hw in applicationHardware.PressureControllerList where hw.Id == this.ElementId select hw).FirstOrDefault();
            }
            return null;
        }

        public string MyName
        {
            get
            {
                // The hardware item is looked up on first read and then kept. A null result is not
                // kept, so the lookup runs again on each read until it finds an item. Changing
                // ElementType or ElementId clears the kept item, so the next read looks it up again.
                proxiedObject = proxiedObject ?? ProxiedObject();
                // The Name member is bound at run time through dynamic, so each hardware item type
                // returned by ProxiedObject needs a Name readable as a string, or this read
                // throws.
                return (proxiedObject == null) ? string.Empty : (string)((dynamic)proxiedObject).Name;
            }
            set
            {
            }
        }




        #region Constructors

        private GcTrainElement() { /* Require use of factory methods */ }

        /// <summary>
        /// Runs Child_Fetch(analyzer, elem) through the data portal, so the element is filled from
        /// an existing DTO and marked clean.
        /// </summary>
        internal static GcTrainElement BuildTrainElement(GcAnalyzer analyzer, IDtoGcTrainElement elem)
        {
            return DataPortal.FetchChild<GcTrainElement>(analyzer, elem);
        }

        /// <summary>
        /// Runs Child_Create(train, nextId), giving a new element that CSLA will insert when the
        /// parent is saved.
        /// </summary>
        internal static GcTrainElement CreateTrainElement(GcTrain train, int nextId)
        {
            return DataPortal.CreateChild<GcTrainElement>(train, nextId);
        }

        #endregion




        #region Management Commands

        /// <summary>
        /// ParentAnalyzer is copied from the train so that GetAccessor and Child_DeleteSelf work on
        /// a freshly created element.
        /// </summary>
        protected void Child_Create(GcTrain train, int id)
        {
            CS3Trace t = this.CS3Trace();
            t.Debug(msg => "Begin");
            this.ParentAnalyzer = train.ParentAnalyzer;

            // Marks the object as a CSLA child, so it is saved through its parent list rather than
            // on its own.
            MarkAsChild();
            LoadProperty(applicationIdProperty, train.ApplicationId);
            LoadProperty(trainIdProperty, train.Id);
            LoadProperty(idProperty, id);
            // A new element starts with type NULL, no element id and an empty name, so it points
            // at no hardware until the caller sets ElementType and ElementId.
            LoadProperty(elementTypeProperty, TrainElementType.NULL);
            LoadProperty(elementIdProperty, default(int?));
            LoadProperty(nameProperty, string.Empty);
            t.Debug(msg => "End");
        }

        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcTrainElement dto)
        {
            CS3Trace t = this.CS3Trace();
            t.Debug(msg => "Begin");
            this.ParentAnalyzer = analyzer;

            MarkAsChild();
            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(trainIdProperty, dto.TrainId);
            LoadProperty(idProperty, dto.Id);
            LoadProperty(elementTypeProperty, dto.ElementType);
            LoadProperty(elementIdProperty, dto.ElementId);
            LoadProperty(nameProperty, dto.Name);
            // Clears the dirty state after loading so the fetched values do not count as pending
            // edits on the next save.
            MarkClean();
            t.Debug(msg => "End");
        }

        /// <summary>
        /// Passes this object as the DTO, which works because the class implements
        /// IDtoGcTrainElement; a new accessor is built for every call.
        /// </summary>
        protected void Child_Update()
        {
            CS3Trace t = this.CS3Trace();
            t.Debug(msg => "Begin");
            IDtoGcTrainElementAccessor accessor = GetAccessor();
            accessor.UpdateObject(this);
            t.Debug(msg => "End");
        }

        protected void Child_Insert()
        {
            CS3Trace t = this.CS3Trace();
            t.Debug(msg => "Begin");
            IDtoGcTrainElementAccessor accessor = GetAccessor();
            accessor.InsertObject(this);
            t.Debug(msg => "End");
        }

        /// <summary>
        /// Nothing is deleted here; the element is handed to the analyzer, and the store delete
        /// happens only when DoDelete is called.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            CS3Trace t = this.CS3Trace();
            t.Debug(msg => "Begin");
            ParentAnalyzer.AddForDeferredDeletion(this);
            t.Debug(msg => "End");
        }

        #endregion

        #region IDeferredDeletion Implementation

        /// <summary>
        /// Performs the store delete registered by Child_DeleteSelf, using an accessor built from
        /// ParentAnalyzer.
        /// </summary>
        public void DoDelete()
        {
            CS3Trace t = this.CS3Trace();
            t.Debug(msg => "Begin");
            IDtoGcTrainElementAccessor accessor = GetAccessor();
            accessor.DeleteObject(this);
            t.Debug(msg => "End");
        }

        public int DeleteOrder { get { return 21; } }

        #endregion

        #region Helpers

        private IDtoGcTrainElementAccessor GetAccessor()
        {
            // The accessor implementation is chosen by the analyzer's Implementation value and
            // then given the analyzer's connection, so ParentAnalyzer must already be set.
            IDtoGcTrainElementAccessor accessor = (IDtoGcTrainElementAccessor)Lookup.CreateObject(typeof(IDtoGcTrainElementAccessor), this.ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            return accessor;
        }

        #endregion
    }
}
