/*
 * Represents one stream of an application as a CSLA child business object: it holds the stream's
 * settings and status values in registered properties, links up to six sample valves to digital
 * outputs of the application hardware, and saves itself through a data accessor. Instances come
 * from the two factory methods, which go through the CSLA data portal to Child_Create for a new
 * stream with defaults, or to Child_Fetch to load from a data transfer object. Both of those set
 * ParentAnalyzer, which the accessor lookup, State and deferred deletion all depend on. Each valve
 * is stored as a nullable id, with a non-serialized cache of the valve object rebuilt from the id
 * when read. Deletion happens in two steps: Child_DeleteSelf registers the stream with the
 * analyzer and writes cleared valve links, and DoDelete later runs a pre-delete command and
 * deletes through the accessor.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.Model
{
	using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    /// <summary>
    /// Implements IDtoGcStream itself, so the object is handed straight to the data accessor as its
    /// own transfer object on insert, update and delete.
    /// </summary>
    [Serializable]
    public class GcStream : GcBusinessBase<GcStream>, IDtoGcStream, IDeferredDeletion, IHasIdentificationTag
    {
        /// <summary>
        /// Built from the parent application's tag on every read, so it follows changes to either
        /// part; for a parent tag "A" and Id 3 the result is "A:GcStream-3".
        /// </summary>
        public string IdentificationTag { get { return string.Format("{0}:GcStream-{1}", ParentApplication.IdentificationTag, Id); } }

        /// <summary>
        /// Not stored on the stream: each read returns the parent application's Id.
        /// </summary>
        public int ApplicationId { get { return ParentApplication.Id; } }

        #region Business Methods

        #region Attributes

        /// <summary>
        /// Registered so ApplicationId is known as a property, but the getter above reads the
        /// parent and never this property.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);

        /// <summary>
        /// Target of the duplicate-id rule in AddBusinessRules, so that rule runs again whenever Id
        /// is set through SetProperty.
        /// </summary>
        private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
        /// <summary>
        /// Settable after creation; a new value is checked against the other streams of the same
        /// application by the validation rule.
        /// </summary>
        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        /// <summary>
        /// The six valve ids are the values that are persisted; each id is null when no valve is
        /// assigned.
        /// </summary>
        private static PropertyInfo<int?> sampleValve1IdProperty = RegisterProperty<int?>(o => o.SampleValve1Id);
        /// <summary>
        /// Read-only to callers: the id changes only through the SampleValve1 setter or through
        /// LoadProperty in Child_Fetch, which keeps the id and the cached object in step.
        /// </summary>
        public int? SampleValve1Id
        {
            get { return GetProperty(sampleValve1IdProperty); }
        }

        private static PropertyInfo<int?> sampleValve2IdProperty = RegisterProperty<int?>(o => o.SampleValve2Id);
        public int? SampleValve2Id
        {
            get { return GetProperty(sampleValve2IdProperty); }
        }

        private static PropertyInfo<int?> sampleValve3IdProperty = RegisterProperty<int?>(o => o.SampleValve3Id);
        public int? SampleValve3Id
        {
            get { return GetProperty(sampleValve3IdProperty); }
        }

        private static PropertyInfo<int?> sampleValve4IdProperty = RegisterProperty<int?>(o => o.SampleValve4Id);
        public int? SampleValve4Id
        {
            get { return GetProperty(sampleValve4IdProperty); }
        }

        private static PropertyInfo<int?> sampleValve5IdProperty = RegisterProperty<int?>(o => o.SampleValve5Id);
        public int? SampleValve5Id
        {
            get { return GetProperty(sampleValve5IdProperty); }
        }

        private static PropertyInfo<int?> sampleValve6IdProperty = RegisterProperty<int?>(o => o.SampleValve6Id);
        public int? SampleValve6Id
        {
            get { return GetProperty(sampleValve6IdProperty); }
        }

        #region SampleValveX

        /// <summary>
        /// Cache of the object behind SampleValve1Id; the id property holds the real link and this
        /// field only saves repeated lookups.
        /// </summary>
        [NonSerialized, NotUndoable]
        private GcDigitalOutput _sampleValve1;

        /// <summary>
        /// Cached valve objects are NonSerialized and NotUndoable, so after a serialization round
        /// trip or an undo only the id survives. This rebuilds the cache from the id on first read.
        /// It looks up when an id is set and the cache is empty or holds another id, and First
        /// throws if no digital output in the application hardware has that id.
        /// </summary>
        private void resyncSampleValveFromId(ref GcDigitalOutput sampleValve, int? sampleValveId)
        {
            if (sampleValveId == null)
            {
                sampleValve = null;
            }
            else if (sampleValve == null || sampleValve.Id != sampleValveId.Value)
            {
                // Read through ParentApplication, so this lookup needs the parent application to
                // be reachable from this object.
                sampleValve = this.ParentApplication.ApplicationHardware.DigitalOutputList.First(obj => obj.Id == sampleValveId.Value);
            }
        }
        public GcDigitalOutput SampleValve1
        {
            get
            {
                // Brings the cache back in line with the id before returning, so callers never get
                // a valve whose Id differs from SampleValve1Id.
                resyncSampleValveFromId(ref _sampleValve1, this.SampleValve1Id);

                return _sampleValve1;
            }
            set
            {
                // The cache is set before the id, so the resync in the getter finds matching ids
                // and does no lookup.
                _sampleValve1 = value;
                // A null valve clears the link by storing a null id.
                var val = value != null ? (int?)value.Id : default(int?);
                // SetProperty marks the object dirty and raises change notice for the id property
                // only.
                SetProperty(sampleValve1IdProperty, val);
                // Raised by hand because nothing else announces a change to the object-valued
                // property that bindings may watch.
                OnPropertyChanged("SampleValve1");
            }
        }


        /// <summary>
        /// Same cache-and-id pattern as SampleValve1, for the second valve.
        /// </summary>
        [NonSerialized, NotUndoable]
        private GcDigitalOutput _sampleValve2;

        public GcDigitalOutput SampleValve2
        {
            get
            {
                resyncSampleValveFromId(ref _sampleValve2, this.SampleValve2Id);

                return _sampleValve2;
            }
            set
            {
                _sampleValve2 = value;
                var val = value != null ? (int?)value.Id : default(int?);
                SetProperty(sampleValve2IdProperty, val);
                OnPropertyChanged("SampleValve2");
            }
        }


        /// <summary>
        /// Same cache-and-id pattern as SampleValve1, for the third valve.
        /// </summary>
        [NonSerialized, NotUndoable]
        private GcDigitalOutput _sampleValve3;

        public GcDigitalOutput SampleValve3
        {
            get
            {
                resyncSampleValveFromId(ref _sampleValve3, this.SampleValve3Id);

                return _sampleValve3;
            }
            set
            {
                _sampleValve3 = value;
                var val = value != null ? (int?)value.Id : default(int?);
                SetProperty(sampleValve3IdProperty, val);
                OnPropertyChanged("SampleValve3");
            }
        }


        /// <summary>
        /// Same cache-and-id pattern as SampleValve1, for the fourth valve.
        /// </summary>
        [NonSerialized, NotUndoable]
        private GcDigitalOutput _sampleValve4;

        public GcDigitalOutput SampleValve4
        {
            get
            {
                resyncSampleValveFromId(ref _sampleValve4, this.SampleValve4Id);

                return _sampleValve4;
            }
            set
            {
                _sampleValve4 = value;
                var val = value != null ? (int?)value.Id : default(int?);
                SetProperty(sampleValve4IdProperty, val);
                OnPropertyChanged("SampleValve4");
            }
        }


        /// <summary>
        /// Same cache-and-id pattern as SampleValve1, for the fifth valve.
        /// </summary>
        [NonSerialized, NotUndoable]
        private GcDigitalOutput _sampleValve5;

        public GcDigitalOutput SampleValve5
        {
            get
            {
                resyncSampleValveFromId(ref _sampleValve5, this.SampleValve5Id);

                return _sampleValve5;
            }
            set
            {
                _sampleValve5 = value;
                var val = value != null ? (int?)value.Id : default(int?);
                SetProperty(sampleValve5IdProperty, val);
                OnPropertyChanged("SampleValve5");
            }
        }


        /// <summary>
        /// Same cache-and-id pattern as SampleValve1, for the sixth valve.
        /// </summary>
        [NonSerialized, NotUndoable]
        private GcDigitalOutput _sampleValve6;

        public GcDigitalOutput SampleValve6
        {
            get
            {
                resyncSampleValveFromId(ref _sampleValve6, this.SampleValve6Id);

                return _sampleValve6;
            }
            set
            {
                _sampleValve6 = value;
                var val = value != null ? (int?)value.Id : default(int?);
                SetProperty(sampleValve6IdProperty, val);
                OnPropertyChanged("SampleValve6");
            }
        }
        #endregion

        /// <summary>
        /// Starts as an empty string for a new stream and takes the transfer object's value when
        /// fetched.
        /// </summary>
        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        /// <summary>
        /// Starts as false, not null, for a new stream; a fetched stream may still hold null.
        /// </summary>
        private static PropertyInfo<bool?> calibrateProperty = RegisterProperty<bool?>(o => o.Calibrate);
        [GcTestProp("0.000", "9.000")]
        public bool? Calibrate
        {
            get { return GetProperty(calibrateProperty); }
            set { SetProperty(calibrateProperty, value); }
        }

        private static PropertyInfo<double?> purgeTimeProperty = RegisterProperty<double?>(o => o.PurgeTime);
        [GcTestProp("0.000", "9.000")]
        public double? PurgeTime
        {
            get { return GetProperty(purgeTimeProperty); }
            set { SetProperty(purgeTimeProperty, value); }
        }

        private static PropertyInfo<int?> currentErrorProperty = RegisterProperty<int?>(o => o.CurrentError);
        public int? CurrentError
        {
            get { return GetProperty(currentErrorProperty); }
            set { SetProperty(currentErrorProperty, value); }
        }

        private static PropertyInfo<int?> previousErrorProperty = RegisterProperty<int?>(o => o.PreviousError);
        public int? PreviousError
        {
            get { return GetProperty(previousErrorProperty); }
            set { SetProperty(previousErrorProperty, value); }
        }

        private static PropertyInfo<int?> currentWarningProperty = RegisterProperty<int?>(o => o.CurrentWarning);
        public int? CurrentWarning
        {
            get { return GetProperty(currentWarningProperty); }
            set { SetProperty(currentWarningProperty, value); }
        }

        private static PropertyInfo<int?> previousWarningProperty = RegisterProperty<int?>(o => o.PreviousWarning);
        public int? PreviousWarning
        {
            get { return GetProperty(previousWarningProperty); }
            set { SetProperty(previousWarningProperty, value); }
        }

        private static PropertyInfo<string> currentErrorTypeProperty = RegisterProperty<string>(o => o.CurrentErrorType);
        public string CurrentErrorType
        {
            get { return GetProperty(currentErrorTypeProperty); }
            set { SetProperty(currentErrorTypeProperty, value); }
        }

        private static PropertyInfo<string> previousErrorTypeProperty = RegisterProperty<string>(o => o.PreviousErrorType);
        public string PreviousErrorType
        {
            get { return GetProperty(previousErrorTypeProperty); }
            set { SetProperty(previousErrorTypeProperty, value); }
        }

        /// <summary>
        /// Like Calibrate, starts as false for a new stream.
        /// </summary>
        private static PropertyInfo<bool?> clearResultsProperty = RegisterProperty<bool?>(o => o.ClearResults);
        [GcTestProp("0.000", "9.000")]
        public bool? ClearResults
        {
            get { return GetProperty(clearResultsProperty); }
            set { SetProperty(clearResultsProperty, value); }
        }

        private static PropertyInfo<DateTime?> currentCycleTimeProperty = RegisterProperty<DateTime?>(o => o.CurrentCycleTime);
        public DateTime? CurrentCycleTime
        {
            get { return GetProperty(currentCycleTimeProperty); }
            set { SetProperty(currentCycleTimeProperty, value); }
        }

        private static PropertyInfo<DateTime?> previousCycleTimeProperty = RegisterProperty<DateTime?>(o => o.PreviousCycleTime);
        public DateTime? PreviousCycleTime
        {
            get { return GetProperty(previousCycleTimeProperty); }
            set { SetProperty(previousCycleTimeProperty, value); }
        }

        private static PropertyInfo<bool?> completeFlagProperty = RegisterProperty<bool?>(o => o.CompleteFlag);
        public bool? CompleteFlag
        {
            get { return GetProperty(completeFlagProperty); }
            set { SetProperty(completeFlagProperty, value); }
        }

        private static PropertyInfo<DateTime?> completeTimeProperty = RegisterProperty<DateTime?>(o => o.CompleteTime);
        public DateTime? CompleteTime
        {
            get { return GetProperty(completeTimeProperty); }
            set { SetProperty(completeTimeProperty, value); }
        }

        /// <summary>
        /// A new stream starts at StreamStatus.Unknown.
        /// </summary>
        private static PropertyInfo<StreamStatus> streamStatusProperty = RegisterProperty<StreamStatus>(o => o.StreamStatus);
        public StreamStatus StreamStatus
        {
            get { return GetProperty(streamStatusProperty); }
            set { SetProperty(streamStatusProperty, value); }
        }

        private static PropertyInfo<string> streamStatusMessageProperty = RegisterProperty<string>(o => o.StreamStatusMessage);
        public string StreamStatusMessage
        {
            get { return GetProperty(streamStatusMessageProperty); }
            set { SetProperty(streamStatusMessageProperty, value); }
        }

        private static PropertyInfo<bool?> eocReadmeProperty = RegisterProperty<bool?>(o => o.EocReadme);
        public bool? EocReadme
        {
            get {
                return this.GetProperty(eocReadmeProperty); }
            set { SetProperty(eocReadmeProperty, value); }
        }

        private static PropertyInfo<int?> readmeSecondsProperty = RegisterProperty<int?>(o => o.ReadmeSeconds);
        [GcTestProp("0.000", "9.000")]
        public int? ReadmeSeconds
        {
            get { return GetProperty(readmeSecondsProperty); }
            set { SetProperty(readmeSecondsProperty, value); }
        }

        private static PropertyInfo<int?> runEventProperty = RegisterProperty<int?>(o => o.RunEvent);
        public int? RunEvent
        {
            get { return GetProperty(runEventProperty); }
            set { SetProperty(runEventProperty, value); }
        }

        private static PropertyInfo<int?> setAlarmProperty = RegisterProperty<int?>(o => o.SetAlarm);
        public int? SetAlarm
        {
            get { return GetProperty(setAlarmProperty); }
            set { SetProperty(setAlarmProperty, value); }
        }
        /// <summary>
        /// Not stored on the stream: each read asks the analyzer for the state keyed by the parent
        /// application's Id and this stream's Id.
        /// </summary>
        public GcStreamState State
        {
            get
            {
                return ParentAnalyzer.GetStreamState(ParentApplication.Id, Id);
            }
        }
        #endregion

        #endregion

        #region Validation Rules

        /// <summary>
        /// Keeps the base rules and adds a check that no other stream in the same application
        /// shares this Id.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule<GcStream>((obj, args) =>
			{
				// Passes when the analyzer or the stream list is missing, so a stream that is not
				// yet attached is never flagged.
				var result = true;
				if ((obj.ParentAnalyzer != null) && (obj.ParentApplication.StreamList != null))
				{
					// Set before the test; CSLA shows the description only when the rule returns
					// false.
					args.Description = "Duplicate id error";
					// The count includes this stream itself, so one match is allowed; with stream
					// Ids 1, 2, 2 each stream with Id 2 counts 2 and fails.
					result = obj.ParentApplication.StreamList.Count(x => x.Id == obj.Id) <= 1;
				}
				return result;
			}, new RuleArgs(idProperty));
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Private so instances can only come through the data portal factories below.
        /// </summary>
        private GcStream()
        {
            /* require use of factory method */
        }

        internal static GcStream BuildGcStream(GcAnalyzer analyzer, GcApplication application, Siemens.MelveTra.GC.BusinessLogic.Interfaces.IDtoGcStream dto)
        {
            // The data portal calls Child_Fetch with these three arguments in this order.
            return DataPortal.FetchChild<GcStream>(analyzer, application, dto);
        }

        internal static GcStream CreateGcStream(GcApplication application, int nextId)
        {
            // The analyzer is taken from the application, and the data portal passes all three
            // arguments to Child_Create.
            return DataPortal.CreateChild<GcStream>(application.ParentAnalyzer, application, nextId);
        }

        #endregion

        #region Child Data Access

        /// <summary>
        /// Load default values for the GcStream object properties.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, GcApplication application, int id)
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");
            // Must be set before any save or delete, because GetAccessor and State read
            // ParentAnalyzer.
            this.ParentAnalyzer = analyzer;
            // Marks the object as a child, so it is saved through its parent's save rather than on
            // its own.
            MarkAsChild();
            // LoadProperty sets values without marking the object dirty or running rules, so a new
            // stream starts clean.
            this.LoadProperty(idProperty, id);
            // The six sample valve ids are not loaded here and keep their default of null, so a
            // new stream has no valves.
            this.LoadProperty(nameProperty, string.Empty);
            this.LoadProperty(calibrateProperty, false);
            this.LoadProperty(purgeTimeProperty, default(double?));
            this.LoadProperty(currentErrorProperty, default(int?));
            this.LoadProperty(previousErrorProperty, default(int?));
            this.LoadProperty(currentWarningProperty, default(int?));
            this.LoadProperty(previousWarningProperty, default(int?));
            this.LoadProperty(currentErrorTypeProperty, string.Empty);
            this.LoadProperty(previousErrorTypeProperty, string.Empty);
            this.LoadProperty(clearResultsProperty, false);
            this.LoadProperty(currentCycleTimeProperty, default(DateTime?));
            this.LoadProperty(previousCycleTimeProperty, default(DateTime?));
            this.LoadProperty(completeFlagProperty, default(bool?));
            this.LoadProperty(completeTimeProperty, default(DateTime?));
            this.LoadProperty(streamStatusProperty, StreamStatus.Unknown);
            this.LoadProperty(streamStatusMessageProperty, string.Empty);
            this.LoadProperty(eocReadmeProperty, default(bool?));
            this.LoadProperty(readmeSecondsProperty, default(int?));
            this.LoadProperty(runEventProperty, default(int?));
            this.LoadProperty(setAlarmProperty, default(int?));
            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Loads a GcStream object from the data transfer object.
        /// </summary>
        /// <param name="dto">The GcStream data transfer object.</param>
        protected void Child_Fetch(GcAnalyzer analyzer, GcApplication application, Siemens.MelveTra.GC.BusinessLogic.Interfaces.IDtoGcStream dto)
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");
            // Set first, as in Child_Create, so later accessor lookups have an analyzer to use.
            this.ParentAnalyzer = analyzer;
            MarkAsChild();
            this.LoadProperty(idProperty, dto.Id);

            // The cache and the id are loaded together so the getter's resync finds them matching;
            // when the id is null both stay at their defaults.
            if (dto.SampleValve1Id != null)
            {
                // Looks up in the application passed in rather than through ParentApplication.
                _sampleValve1 = application.ApplicationHardware.DigitalOutputList.GetById(dto.SampleValve1Id.Value);
                this.LoadProperty(sampleValve1IdProperty, dto.SampleValve1Id.Value);
            }

            if (dto.SampleValve2Id != null)
            {
                _sampleValve2 = application.ApplicationHardware.DigitalOutputList.GetById(dto.SampleValve2Id.Value);
                this.LoadProperty(sampleValve2IdProperty, dto.SampleValve2Id.Value);
            }

            if (dto.SampleValve3Id != null)
            {
                _sampleValve3 = application.ApplicationHardware.DigitalOutputList.GetById(dto.SampleValve3Id.Value);
                this.LoadProperty(sampleValve3IdProperty, dto.SampleValve3Id.Value);
            }

            if (dto.SampleValve4Id != null)
            {
                _sampleValve4 = application.ApplicationHardware.DigitalOutputList.GetById(dto.SampleValve4Id.Value);
                this.LoadProperty(sampleValve4IdProperty, dto.SampleValve4Id.Value);
            }

            if (dto.SampleValve5Id != null)
            {
                _sampleValve5 = application.ApplicationHardware.DigitalOutputList.GetById(dto.SampleValve5Id.Value);
                this.LoadProperty(sampleValve5IdProperty, dto.SampleValve5Id.Value);
            }

            if (dto.SampleValve6Id != null)
            {
                _sampleValve6 = application.ApplicationHardware.DigitalOutputList.GetById(dto.SampleValve6Id.Value);
                this.LoadProperty(sampleValve6IdProperty, dto.SampleValve6Id.Value);
            }

            // The rest are copied as given, nulls included, so a fetched stream can hold null
            // where Child_Create would have used false or an empty string.
            this.LoadProperty(nameProperty, dto.Name);
            this.LoadProperty(calibrateProperty, dto.Calibrate);
            this.LoadProperty(purgeTimeProperty, dto.PurgeTime);
            this.LoadProperty(currentErrorProperty, dto.CurrentError);
            this.LoadProperty(previousErrorProperty, dto.PreviousError);
            this.LoadProperty(currentWarningProperty, dto.CurrentWarning);
            this.LoadProperty(previousWarningProperty, dto.PreviousWarning);
            this.LoadProperty(currentErrorTypeProperty, dto.CurrentErrorType);
            this.LoadProperty(previousErrorTypeProperty, dto.PreviousErrorType);
            this.LoadProperty(clearResultsProperty, dto.ClearResults);
            this.LoadProperty(currentCycleTimeProperty, dto.CurrentCycleTime);
            this.LoadProperty(previousCycleTimeProperty, dto.PreviousCycleTime);
            this.LoadProperty(completeFlagProperty, dto.CompleteFlag);
            this.LoadProperty(completeTimeProperty, dto.CompleteTime);
            this.LoadProperty(streamStatusProperty, dto.StreamStatus);
            this.LoadProperty(streamStatusMessageProperty, dto.StreamStatusMessage);
            this.LoadProperty(eocReadmeProperty, dto.EocReadme);
            this.LoadProperty(readmeSecondsProperty, dto.ReadmeSeconds);
            this.LoadProperty(runEventProperty, dto.RunEvent);
            this.LoadProperty(setAlarmProperty, dto.SetAlarm);
            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Updates in the database all changes made to the GcStream object.
        /// </summary>
        protected void Child_Update()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");
            // A new accessor with its own connection is made for each save.
            IDtoGcStreamAccessor dataAccessor = GetAccessor();
            // Passes this object as the transfer object, so every current property value is
            // written.
            dataAccessor.UpdateObject(this);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Inserts a new GcStream object in the database.
        /// </summary>
        protected void Child_Insert()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");
            // Same accessor setup as Child_Update; only the call differs.
            IDtoGcStreamAccessor dataAccessor = GetAccessor();
            dataAccessor.InsertObject(this);
            trace.Debug(msg => "End");
        }

        #endregion

        #region deferred deletion

        /// <summary>
        /// Does not remove the row: it registers the stream with the analyzer for later deletion
        /// and writes the stream back with every valve link cleared.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            // Registered first, so the analyzer holds the stream before its valve links are
            // cleared and written.
            ParentAnalyzer.AddForDeferredDeletion(this);

            // Clear all associated objects in the DB model, i.e. sample valves
            this.SampleValve1 = null;
            // Each setter also clears its cache and stores a null id.
            this.SampleValve2 = null;
            this.SampleValve3 = null;
            this.SampleValve4 = null;
            this.SampleValve5 = null;
            this.SampleValve6 = null;

            // Written with UpdateObject because the row must still exist until DoDelete runs.
            IDtoGcStreamAccessor dataAccessor = GetAccessor();
            dataAccessor.UpdateObject(this);
        }

        /// <summary>
        /// Second step of deferred deletion: runs the pre-delete command for this stream, then
        /// deletes it through a fresh accessor.
        /// </summary>
        public void DoDelete()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");
            // Runs before DeleteObject, so whatever the command does happens while the stream's
            // row still exists.
            GcStreamCommand.ExecutePreDeleteCommand(this);

            IDtoGcStreamAccessor dataAccessor = GetAccessor();
            dataAccessor.DeleteObject(this);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// A constant that is the same for every stream instance.
        /// </summary>
        public int DeleteOrder { get { return 15; } }

		/// <summary>
		/// Resolves the accessor for the analyzer's Implementation and gives it the analyzer's
		/// connection; needs ParentAnalyzer to be set.
		/// </summary>
		private IDtoGcStreamAccessor GetAccessor()
		{
			// The cast throws if the object made for that Implementation does not implement
			// IDtoGcStreamAccessor.
			var dataAccessor = (IDtoGcStreamAccessor) Lookup.CreateObject(typeof (IDtoGcStreamAccessor), ParentAnalyzer.Implementation);
			dataAccessor.SetConnection(ParentAnalyzer.GetConnection());
			return dataAccessor;
		}
		#endregion
    }
}
