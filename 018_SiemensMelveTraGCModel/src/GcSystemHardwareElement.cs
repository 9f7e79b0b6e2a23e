using System;
using System.Collections.Generic;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Represents a child element which contains data for a single hardware element.
    /// 
    /// </summary>
    [Serializable()]
    public class GcSystemHardwareElement : GcBusinessBase<GcSystemHardwareElement>, IInternalSystemHardwareElement, ISystemHardwareElement, IDtoGcSysHardware, IHasIdentificationTag
    {
        /// <summary>
        /// Lazily filled cache of application ids using this hardware; null means not yet computed,
        /// so LoadSysHwProperties resets it to null to force a recompute after reload.
        /// </summary>
        private List<int> _applicationIdList;

        #region IHasIdentificationTag Methods

        public string IdentificationTag
        {
            get
            {
                // Tag depends on ParentAnalyzer, so reading it before the parent analyzer is
                // assigned will fail.
                return string.Format("{0}:GcSystemHardwareElement-{1}"
                    , ParentAnalyzer.IdentificationTag
                    , HardwareId);
            }
        }

        #endregion


        #region Application List Methods
        /// <summary>
        /// First access computes the list from the analyzer's applications; later calls return the
        /// same list until it is reset or refreshed.
        /// </summary>
        private List<int> getApplicationIdList()
        {
            if (_applicationIdList == null)
            {
                _applicationIdList = fetchApplicationIdList();
            }
            return _applicationIdList;
        }

        public bool IsUsedInApplication(int appId)
        {
            return SystemHardwareUtils.IsInList(getApplicationIdList(), appId);
        }

        /// <summary>
        /// Mutates the cached list in place, so the id stays visible only until the next refresh or
        /// reload recomputes the list from the applications.
        /// </summary>
        internal void AddApplicationIdToList(int appId)
        {
            SystemHardwareUtils.AddIdToList(getApplicationIdList(), appId);

            // Do the property changed events to update UI's using the application Ids
            OnPropertyChanged("ApplicationNames");
            OnPropertyChanged("ApplicationIds");    
        }

        /// <summary>
        /// Rebuilds the cache unconditionally, for use after applications change which hardware
        /// they contain.
        /// </summary>
        public void RefreshApplicationContainment()
        {
            _applicationIdList = fetchApplicationIdList();

            // Do the property changed events to update UI's using the application Ids
            OnPropertyChanged("ApplicationNames");
            OnPropertyChanged("ApplicationIds");
        }

        #endregion



/// <summary>
/// Returns present list of application Ids as a string, used for data binding
/// </summary>
		public string ApplicationIds
		{
			// Both string properties read through the cache, so they only change for bound UIs
			// when the property-changed events above are raised.
			get {return SystemHardwareUtils.GetListOfApplicationIdsAsString(getApplicationIdList(), ParentAnalyzer);}
		}

/// <summary>
/// Returns present list of application names as a string, used for data binding
/// </summary>
		public string ApplicationNames
		{
			get {return SystemHardwareUtils.GetListOfApplicationNamesAsString(getApplicationIdList(), ParentAnalyzer);}
		}


/// <summary>
/// Gets the Channel
/// </summary>
		public int? Channel
		{
			get {return GetProperty(channelProperty);}
		}


/// <summary>
/// Gets the Hardwareid
/// </summary>
		public string HardwareId
		{
			get {return GetProperty(hardwareIdProperty);}
		}

        /// <summary>
        /// Not serialized or undoable: it is derived purely from HardwareId and is rebuilt lazily
        /// by the getter when null, e.g. after deserialization.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private HardwareIdDecoder hardwareIdDecoded;

        /// <summary>
        /// Gets Additional identification information of the hardware Id that has been decoded as required.
        /// </summary>
        public HardwareIdDecoder HardwareIdDecoded
        {
            get
            {
                if (hardwareIdDecoded == null)
                {
                    hardwareIdDecoded = new HardwareIdDecoder(HardwareId);
                }
                return hardwareIdDecoded;
            }
        }
/// <summary>
/// Gets the ModuleId
/// </summary>
		public string ModuleId
		{
			get {return GetProperty(moduleIdProperty);}
		}

/// <summary>
/// Gets the PicId
/// </summary>
		public int? PicId
		{
			get {return GetProperty(picIdProperty);}
		}

/// <summary>
/// Gets the Status
/// </summary>
		public int? Status
		{
			get {return GetProperty(statusProperty);}
		}

/// <summary>
/// Gets the Type
/// </summary>
		public int? Type
		{
			get {return GetProperty(typeProperty);}
		}



        #region Hardware Element Factory Methods
        internal static GcSystemHardwareElement BuildSystemHardwareElement(
            GcAnalyzer analyzer
            , GcSystemHardwareElementList gcSysHardware
            , IDtoGcSysHardware dto)
        {
            // Creating one instance forces the static constructor chain, so the registered
            // property infos exist before the data portal uses them.
            if (init == null)
                init = new GcSystemHardwareElement();

            // Detector configurations are fetched by their own subclass from their own table, not
            // loaded from this dto; that fetch may return null, which is passed to the caller.
            if (IsSysDetectorConfig(dto))
                return GcSystemDetectorConfiguration.BuildDetectorConfiguration(analyzer, dto.HardwareId);

            return DataPortal.FetchChild<GcSystemHardwareElement>(
                new object[] {
                    analyzer,
                    dto
                });
        }

        /// <summary>
        /// Determines whether the dto is for a detector configuration.
        /// </summary>
        private static bool IsSysDetectorConfig(IDtoGcSysHardware dto)
        {
            // All three conditions must hold; a detector-configuration type whose id lacks this
            // prefix is loaded as a plain hardware element.
            return dto.Type.HasValue &&
                dto.Type == (int)HardwareTyp.Analog &&
                dto.HardwareId.StartsWith("11:128-255.0-0.7.");
        }

        /// <summary>
        /// This method handles the creation of the various types of system hardware that 
        /// exist.  For instances where we do not have an object representing a dto which
        /// is not yet in the database.  A factory is used similar to the Build method above.
        /// </summary>
        public static GcSystemHardwareElement CreateSysHwWithDetectorConfiguration(GcAnalyzer analyzer, string hardwareId)
        {
            return DataPortal.CreateChild<GcSystemHardwareElement>(
                new object[] {
                    analyzer,
                    hardwareId
                });
        }

        #endregion


        /// <summary>
        /// Called by GcSystemHardwareElement.BuildSystemHardwareElement as a means of loading child
        /// system hardware element objects.
        /// </summary>
        /// <param name="analyzer">The analyzer that owns this hardware.</param>
        /// <param name="dto">The dto object to load this object's properties from</param>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcSysHardware dto)
        {
            // Check_NotNull runs before any dto member is read, so a null dto is reported here
            // rather than surfacing as a null dereference in LoadSysHwProperties.
            EH eh = new EH(Logging.GetInstance());
            eh.Check_NotNull(dto, "dto was null");

			// Parent must be set before loading, because identification and application lookups
			// read it.
			ParentAnalyzer = analyzer;
      
			LoadSysHwProperties(dto);

            eh.Exit();
        }

		protected void LoadSysHwProperties(IDtoGcSysHardware dto)
		{
			LoadProperty(hardwareIdProperty, dto.HardwareId);
            // Decoder is rebuilt eagerly so it never describes the previously loaded id.
            hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);
			LoadProperty(statusProperty, dto.Status);
			LoadProperty(moduleIdProperty, dto.ModuleId);
			LoadProperty(picIdProperty, dto.PicId);
			LoadProperty(typeProperty, dto.Type);
			LoadProperty(channelProperty, dto.Channel);

            _applicationIdList = null;
        }

        #region Fetch Application List Methods

        /// <summary>
        /// Searches are tried in a fixed order: temperature controllers, then pressure controllers,
        /// then detectors. The first category with any match wins, so ids from later categories are
        /// not merged in.
        /// </summary>
        private List<int> fetchApplicationIdList()
        {
            // Without a parent analyzer there is nothing to search; an empty list is returned and
            // cached.
            if (ParentAnalyzer == null )
            {
                return new List<int>(); 
            }

            List<int> applicationIds = checkTempCtrlForApplicationId(ParentAnalyzer);

            if (applicationIds.Count < 1)
            {
                applicationIds = checkPressCtrlForApplicationId(ParentAnalyzer);
            }

            if (applicationIds.Count < 1)
            {
                applicationIds = checkDetectorForApplicationId(ParentAnalyzer);
            }
            return applicationIds;
        }

        /// <summary>
        /// Collects distinct application ids whose temperature controllers reference this hardware
        /// id; e.g. two controllers in application 3 yield [3].
        /// </summary>
        private List<int> checkTempCtrlForApplicationId(GcAnalyzer analyzer)
        {
            List<int> applicationIds = new List<int>();

            // get a list of all the applications, check each one
            GcApplicationInfoList appInfoList = analyzer.ApplicationInfoList;
            foreach (GcApplicationInfo info in appInfoList)
            {
                GcApplication app = info.Application;
                foreach (GcTemperatureController tempCtrl in app.ApplicationHardware.TemperatureControllerList)
                {
                    if (tempCtrl.HardwareId == this.HardwareId)
                    {
                        if (!applicationIds.Contains(tempCtrl.ApplicationId))
                        {
                            applicationIds.Add(tempCtrl.ApplicationId);
                        }
                    }
                }
            }
            return applicationIds;
        }

        /// <summary>
        /// Same distinct-id search as above, over pressure controllers.
        /// </summary>
        private List<int> checkPressCtrlForApplicationId(GcAnalyzer analyzer)
        {
            List<int> applicationIds = new List<int>();

            // get a list of all the applications, check each one
            GcApplicationInfoList appInfoList = analyzer.ApplicationInfoList;
            foreach (GcApplicationInfo info in appInfoList)
            {
                GcApplication app = info.Application;
                foreach (GcPressureController pressureCtrl in app.ApplicationHardware.PressureControllerList)
                {
                    if (pressureCtrl.HardwareId == this.HardwareId)
                    {
                        if (!applicationIds.Contains(pressureCtrl.ApplicationId))
                        {
                            applicationIds.Add(pressureCtrl.ApplicationId);
                        }
                    }
                }
            }
            return applicationIds;
        }

        /// <summary>
        /// Same distinct-id search as above, over detectors.
        /// </summary>
        private List<int> checkDetectorForApplicationId(GcAnalyzer analyzer)
        {
            List<int> applicationIds = new List<int>();

            // get a list of all the applications, check each one
            GcApplicationInfoList appInfoList = analyzer.ApplicationInfoList;
            foreach (GcApplicationInfo info in appInfoList)
            {
                GcApplication app = info.Application;
                foreach (GcDetector detector in app.ApplicationHardware.DetectorList)
                {
                    if (detector.HardwareId == this.HardwareId)
                    {
                        if (!applicationIds.Contains(detector.ApplicationId))
                        {
                            applicationIds.Add(detector.ApplicationId);
                        }
                    }
                }
            }
            return applicationIds;
        }

        #endregion Fetch Application List Methods

        #region Factory

        protected static PropertyInfo<int?> channelProperty = RegisterProperty<int?>(typeof(GcSystemHardwareElement), new PropertyInfo<int?> ("Channel", "Channel"));
        protected static PropertyInfo<string> hardwareIdProperty = RegisterProperty<string>(typeof(GcSystemHardwareElement), new PropertyInfo<string> ("HardwareId", "HardwareId"));
        protected static PropertyInfo<string> moduleIdProperty = RegisterProperty<string>(typeof(GcSystemHardwareElement), new PropertyInfo<string> ("Module_id", "Module_id"));
        protected static PropertyInfo<int?> picIdProperty = RegisterProperty<int?>(typeof(GcSystemHardwareElement), new PropertyInfo<int?> ("Pic_id", "Pic_id"));
        protected static PropertyInfo<int?> statusProperty = RegisterProperty<int?>(typeof(GcSystemHardwareElement), new PropertyInfo<int?> ("Status", "Status"));
        protected static PropertyInfo<int?> typeProperty = RegisterProperty<int?>(typeof(GcSystemHardwareElement), new PropertyInfo<int?> ("Type", "Type"));

        /// <summary>
        /// Only used as a trigger in BuildSystemHardwareElement; its value is otherwise unused.
        /// </summary>
        private static GcSystemHardwareElement init = null; 

		protected override void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            base.OnDeserialized(context);
        }

		protected virtual void Child_Create(GcAnalyzer analyzer, string hardwareId)
        {
			var eh = new EH(Logging.GetInstance());

            // Marks the object as a child so it is saved through its parent list rather than on
            // its own.
            MarkAsChild();

			ParentAnalyzer = analyzer;

            LoadProperty(hardwareIdProperty, hardwareId);
			LoadProperty(statusProperty, (int?)null);
			LoadProperty(moduleIdProperty, (string)null);
			LoadProperty(picIdProperty, (int?)null);
			// Newly created elements are always typed as detector configurations, matching the
			// factory that creates them.
			LoadProperty(typeProperty, (int)HardwareTyp.Analog);
			LoadProperty(channelProperty, (int?)null);

			eh.Exit();
        }

		/// <summary>
		/// Data access implementation is resolved per call from the analyzer's configured
		/// implementation and shares the analyzer's connection.
		/// </summary>
		protected virtual void Child_Update()
        {
			var dal = (IDtoGcSysHardwareAccessor)Lookup.CreateObject(
				typeof(IDtoGcSysHardwareAccessor),
				ParentAnalyzer.Implementation);

			dal.SetConnection(ParentAnalyzer.GetConnection());
   			dal.UpdateObject(this);
        }
 
		/// <summary>
		/// Same accessor and connection resolution as update; inserts this object's values.
		/// </summary>
		protected virtual void Child_Insert()
        {
			var dal = (IDtoGcSysHardwareAccessor)Lookup.CreateObject(
				typeof(IDtoGcSysHardwareAccessor), ParentAnalyzer.Implementation);

			dal.SetConnection(ParentAnalyzer.GetConnection());
			dal.InsertObject(this);
         }

		/// <summary>
		/// Deletes the row, then lets the field manager process any child objects.
		/// </summary>
		protected virtual void  Child_DeleteSelf()
        {
			var dal = (IDtoGcSysHardwareAccessor)Lookup.CreateObject(
				typeof(IDtoGcSysHardwareAccessor), ParentAnalyzer.Implementation);

			dal.SetConnection(ParentAnalyzer.GetConnection());
			dal.DeleteObject(this);

			// clean children
			FieldManager.UpdateChildren();
        }
        #endregion // Factory

    }
}
