using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.Validation;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcSystemAnalogOutput : GcBusinessBase<GcSystemAnalogOutput>, IInternalSystemHardwareElement, ISystemHardwareElement, IDtoGcSysAo, IHasIdentificationTag
    {
        private List<int> _applicationIdList = null;

        #region Business Methods

        /// <summary>
        /// Scanning every application of the analyzer is costly, so the result is cached until
        /// RefreshApplicationContainment runs or a new fetch clears it.
        /// </summary>
        private List<int> getApplicationIdList()
        {
            if (_applicationIdList == null)
                _applicationIdList = fetchApplicationIdList();
            return _applicationIdList;
        }

        public bool IsUsedInApplication(int appId)
        {
            return SystemHardwareUtils.IsInList(getApplicationIdList(), appId);
        }

        /// <summary>
        /// Both notifications are raised because the two display strings are computed from the
        /// cached list.
        /// </summary>
        internal void AddApplicationIdToList(int appId)
        {
            SystemHardwareUtils.AddIdToList(getApplicationIdList(), appId);
            OnPropertyChanged("ApplicationNames");
            OnPropertyChanged("ApplicationIds");
        }

        #region IInternalSystemHardwareElement
        /// <summary>
        /// Unlike getApplicationIdList, this rescans even when a cached list exists, then notifies
        /// bindings of the two derived strings.
        /// </summary>
        public void RefreshApplicationContainment()
        {
            _applicationIdList = fetchApplicationIdList();
            OnPropertyChanged("ApplicationNames");
            OnPropertyChanged("ApplicationIds");
        }
        #endregion

        #region Types

        #region CSLA IPropertyInfo
        private static PropertyInfo<Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoType> typeProperty =
            RegisterProperty<Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoType>(o => o.Type);
        private static PropertyInfo<Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoStatus> statusProperty =
            RegisterProperty<Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoStatus>(o => o.Status);
        private static PropertyInfo<Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoDataType> dataTypeProperty =
            RegisterProperty<Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoDataType>(typeof(GcSystemAnalogOutput), new PropertyInfo<Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoDataType>("DataType", "DataType"));
        private static PropertyInfo<int?> chanFormatProperty =
            RegisterProperty<Nullable<int>>(typeof(GcSystemAnalogOutput), new PropertyInfo<Nullable<int>>("ChanFormat", "ChanFormat")); // in DTO as int
        private static PropertyInfo<Nullable<Double>> fractionFullScaleProperty =
            RegisterProperty<Nullable<Double>>(typeof(GcSystemAnalogOutput), new PropertyInfo<Nullable<Double>>("FractionFullScale", "FractionFullScale"));
        private static PropertyInfo<string> hrdwrIdProperty =
            RegisterProperty<string>(typeof(GcSystemAnalogOutput), new PropertyInfo<string>("HardwareId", "HardwareId"));
        [NonSerialized()]
        [NotUndoable()]
        private HardwareIdDecoder hardwareIdDecoded = null;
        private static PropertyInfo<Nullable<bool>> exclusiveProperty =
            RegisterProperty<Nullable<bool>>(typeof(GcSystemAnalogOutput), new PropertyInfo<Nullable<bool>>("Exclusive", "Exclusive"));
        private static PropertyInfo<Nullable<DateTime>> timeStampProperty =
            RegisterProperty<Nullable<DateTime>>(typeof(GcSystemAnalogOutput), new PropertyInfo<Nullable<DateTime>>("Timestamp", "Timestamp"));
        #endregion

        #region IHasIdentificationTag Interface
        public string IdentificationTag
        {
            // ParentAnalyzer must already be set, or this throws. Every create and fetch path
            // assigns it first.
            get { return String.Format("{0}:GcSystemAnalogOutput-{1}", ParentAnalyzer.IdentificationTag, HardwareId); }
        }
        #endregion

        #region GcBusinessObject Properties

        #region Calculated Read-only Properties
        public String ApplicationIds
        {
            get { return SystemHardwareUtils.GetListOfApplicationIdsAsString(getApplicationIdList(), this.ParentAnalyzer); }
        }
        public String ApplicationNames
        {
            get { return SystemHardwareUtils.GetListOfApplicationNamesAsString(getApplicationIdList(), this.ParentAnalyzer); }
        }
        #endregion

        #region Properties

        public Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoType Type
        {
            get { return GetProperty(typeProperty); }
            set { SetProperty(typeProperty, value); }
        }

        public Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoStatus Status
        {
            get { return GetProperty(statusProperty); }
            set { SetProperty(statusProperty, value); }
        }

        public Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoDataType DataType
        {
            get { return GetProperty(dataTypeProperty); }
            set { SetProperty(dataTypeProperty, value); }
        }

        /// <summary>
        /// Read-only: the value is loaded only on fetch, and new objects leave it null.
        /// </summary>
        public Nullable<int> ChanFormat
        {
            get { return GetProperty(chanFormatProperty); }
        }

        public Nullable<double> FractionFullScale
        {
            get { return GetProperty(fractionFullScaleProperty); }
            set { SetProperty(fractionFullScaleProperty, value); }
        }

        public bool SupportsWriteValue
        {
            // Writing a value is supported only when the decoder reports a dummy id.
            get { return HardwareIdDecoded.IsDummy; }
        }

        public String HardwareId
        {
            get { return GetProperty(hrdwrIdProperty); }
            set { SetProperty(hrdwrIdProperty, value); hardwareIdDecoded = null; }
        }
        public string HardwareIdNorm
        {
            get { return SystemHardwareUtils.Norm(HardwareId); }
        }
        /// <summary>
        /// Built lazily because the field is NonSerialized and NotUndoable, so it is null after
        /// deserialization. The HardwareId setter clears it, so it is rebuilt from the new id on
        /// the next read.
        /// </summary>
        public HardwareIdDecoder HardwareIdDecoded
        {
            get
            {
                if (hardwareIdDecoded == null)
                    hardwareIdDecoded = new HardwareIdDecoder(HardwareId);
                return hardwareIdDecoded;
            }
        }

        public Nullable<bool> Exclusive
        {
            get { return GetProperty(exclusiveProperty); }
            set { SetProperty(exclusiveProperty, value); }
        }
        public Nullable<DateTime> Timestamp
        {
            get { return GetProperty(timeStampProperty); }
            set { SetProperty(timeStampProperty, value); }
        }
        public bool SupportsTimestamp
        {
            // ParentAnalyzer and its Capabilities must be set when this is read.
            get { return this.ParentAnalyzer.Capabilities.Capabilities.SupportsTimestamp; }
        }

        #endregion

        #endregion

        #region Validation Rules

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule<GcSystemAnalogOutput>(// duplicate hardwareId values not allowed
                ((x, args) =>
                {
                    bool bOK = true;
                    var parentList = x.ParentObject as IList<GcSystemAnalogOutput>;
                    // When the object is not held in a GcSystemAnalogOutput list, for example just
                    // after CreateObject, the rule always passes.
                    if (parentList != null)
                    {
                        // Count includes x itself, so one match is the normal case and two or more
                        // means another channel in the parent list shares this HardwareId. The
                        // comparison is an exact string match, not the normalized HardwareIdNorm
                        // form.
                        bOK = parentList.Count(m => m.HardwareId == x.HardwareId) <= 1;
                        if (!bOK)
                            args.Description = "Duplicate id error";
                    }
                    return bOK;
                }),
                new RuleArgs(hrdwrIdProperty));
        }
        /// <summary>
        /// Public entry point so callers can re-run the duplicate-id rule, for example after a
        /// sibling channel's id changes.
        /// </summary>
        public void ValidationCheckRules()
        {
            ValidationRules.CheckRules();
        }
        #endregion

        #region Factory Methods

        private GcSystemAnalogOutput() { /* require use of factory methods */ }
        /// <summary>
        /// The gcSysAo argument is not passed on; the child learns its list only by being added to
        /// it.
        /// </summary>
        internal static GcSystemAnalogOutput BuildSystemAnalogOutput(GcAnalyzer analyzer, GcSystemAnalogOutputList gcSysAo, IDtoGcSysAo dto)
        {
            return DataPortal.FetchChild<GcSystemAnalogOutput>(analyzer, dto);
        }
        /// <summary>
        /// Every new channel starts as Float and not exclusive, and Status, ChanFormat and
        /// FractionFullScale are left unset.
        /// </summary>
        public static GcSystemAnalogOutput CreateObject(GcAnalyzer gcAnalyzer, String hardwareId, Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoType type)
        {
            return DataPortal.CreateChild<GcSystemAnalogOutput>(gcAnalyzer, hardwareId, type);
        }
        #endregion

        #region Data Access

        /// <summary>
        /// Called by the server-side DataPortal to create a new Child object.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, String hardwareId, Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoType type)
        {
            // obtain trace object if you want path through methods displayed
            var trace = Logging.GetInstance();
            var eh = new EH(trace);    // starts trace by entering method

            ParentAnalyzer = analyzer;
            this.LoadProperty<Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoType>(typeProperty, type);
            this.LoadProperty<string>(hrdwrIdProperty, hardwareId);
            this.LoadProperty<Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoDataType>(dataTypeProperty, Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoDataType.MiliAmpere4To20);
            this.LoadProperty<Nullable<bool>>(exclusiveProperty, false);

            // Decode now so that SupportsWriteValue and HardwareIdDecoded match the id given at
            // creation.
            this.hardwareIdDecoded = new HardwareIdDecoder(hardwareId);

            // leave method, stop trace
            eh.Exit();
        }


        /// <summary>
        /// Called by the server-side DataPortal to create populate a new Child object with existing data.
        /// dto cannot be null it must represent a dto that can be found in the database.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcSysAo dto)
        {
            // obtain trace object if you want path through methods displayed
            var trace = Logging.GetInstance();
            var eh = new EH(trace);    // starts trace by entering method

            ParentAnalyzer = analyzer;

            // Runs after ParentAnalyzer is assigned, so an analyzer is attached even if this check
            // fails.
            eh.Check_NotNull((object)dto, "dto was null");

            // set properties
            this.LoadProperty(hrdwrIdProperty, dto.HardwareId);
            // Rebuild the decoder from the fetched id here; HardwareIdDecoded reuses a decoder
            // once it exists until the HardwareId setter clears it.
            this.hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);
            this.LoadProperty(typeProperty, dto.Type);
            this.LoadProperty(statusProperty, dto.Status);
            this.LoadProperty(dataTypeProperty, dto.DataType);
            this.LoadProperty<Nullable<int>>(chanFormatProperty, dto.ChanFormat);
            this.LoadProperty<Nullable<double>>(fractionFullScaleProperty, dto.FractionFullScale);
            this.LoadProperty<Nullable<bool>>(exclusiveProperty, dto.Exclusive);
            this.LoadProperty<Nullable<DateTime>>(timeStampProperty, dto.Timestamp);

            // Drop any cached application ids so the next read of ApplicationIds or
            // ApplicationNames rescans the parent analyzer's applications for the newly loaded
            // HardwareId.
            _applicationIdList = null;

            // calling these rules from here could be considered a hack
            ValidationRules.CheckRules();

            // leave method, stop trace
            eh.Exit();
        }


        /// <summary>
        /// Called by the server-side DataPortal to update a new Child object with changed data.
        /// Field values will be such that values that are not null are to be written into the database.
        /// </summary>
        private void Child_Update()
        {
                // The accessor is chosen by the analyzer's Implementation. It shares the
                // analyzer's open connection, which stays open after the call.
                var factory = (IDtoGcSysAoAccessor)Lookup.CreateObject(typeof(IDtoGcSysAoAccessor), ParentAnalyzer.Implementation);
                factory.SetConnection(this.ParentAnalyzer.GetConnection()); // connection not disposed
                factory.UpdateObject(this); // will update all non-null fields in database table via associated SP for primary keys
        }
        /// <summary>
        /// Called by the server-side DataPortal to insert a new Child object.
        /// </summary>
        private void Child_Insert()
        {
                var factory = (IDtoGcSysAoAccessor)Lookup.CreateObject(typeof(IDtoGcSysAoAccessor), ParentAnalyzer.Implementation);
                factory.SetConnection(this.ParentAnalyzer.GetConnection()); // connection not disposed
                factory.InsertObject(this); // will insert all non-null fields in database table via associated SP for primary keys
        }
 
        /// <summary>
        /// Called by the server-side DataPortal to create a Delete an existing Child object.
        /// </summary>
        private void Child_DeleteSelf()
        {
                var factory = (IDtoGcSysAoAccessor)Lookup.CreateObject(typeof(IDtoGcSysAoAccessor), ParentAnalyzer.Implementation);
                factory.SetConnection(this.ParentAnalyzer.GetConnection()); // connection not disposed
                factory.DeleteObject(this);
        }

        /// <summary>
        /// Called only from getApplicationIdList and RefreshApplicationContainment, which store the
        /// result.
        /// </summary>
        private List<int> fetchApplicationIdList()
        {
            // With no analyzer there are no applications to search, so an empty list is returned.
            if (ParentAnalyzer == null)  return new List<int>();

            List<int> appIds = checkSystemAnalogOutputForApplicationId(ParentAnalyzer);

            return appIds;
        }

        /// <summary>
        /// Returns a list of application Ids that contain matching HardwareIds
        /// </summary>
        /// <returns></returns>
        private List<int> checkSystemAnalogOutputForApplicationId(GcAnalyzer analyzer)
        {
            List<int> appIds = new List<int>();

            GcApplicationInfoList appInfoList = analyzer.ApplicationInfoList;
            GcApplication app;

            foreach (GcApplicationInfo appInfo in appInfoList)
            {
                app = appInfo.Application;
                foreach (GcAnalogOutput ao in app.ApplicationHardware.AnalogOutputList)
                {
                    // An application that lists the same hardware id on several of its outputs is
                    // still recorded once, so no id appears twice in the result.
                    if (ao.HardwareId == HardwareId && !appIds.Contains(ao.ApplicationId))
                    {
                        appIds.Add(ao.ApplicationId);
                    }
                }
            }
            return appIds;
        }

        #endregion

        #endregion

        #endregion
    }
}
