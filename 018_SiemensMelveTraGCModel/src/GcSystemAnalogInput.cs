/*
 * Models the system-level analog inputs of an analyzer as CSLA child objects, together with the
 * list that holds them. The list's fetch queries every record through an accessor resolved for the
 * analyzer's implementation and builds each item, which loads its fields, decodes its hardware id
 * and runs its validation rules. Each item finds the applications that use it by scanning the
 * analyzer's applications for analog inputs with the same hardware id, and caches that result
 * until it is refreshed. Update, insert and delete resolve the same accessor on the parent
 * analyzer's connection and pass the item itself as the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    #region GcSystemAnalogInput
    /// <summary>
    /// Slave Ai.
    /// Something like 'GcAI2-1,U2N7-411,1.0000000000000000e+00,Analog2,0,0.000,0,0,AI2-1,
    /// </summary>
    [Serializable]
    public class GcSystemAnalogInput : GcBusinessBase<GcSystemAnalogInput>, IInternalSystemHardwareElement, ISystemHardwareElement, IDtoGcSysAi, IHasIdentificationTag
    {
        /// <summary>
        /// Cached ids of the applications that reference this input; null means not yet computed,
        /// and getApplicationIdList fills it on first use.
        /// </summary>
        private List<int> _applicationIdList;

        /// <summary>
        /// Not serialized and not part of undo snapshots, so after deserialization it is null and
        /// the HardwareIdDecoded getter rebuilds it from HardwareId.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private HardwareIdDecoder hardwareIdDecoded;

        #region types for hardware ids
        public string IdentificationTag
        {
            // Prefixes the parent analyzer's tag, so with a parent tag "P" and hardware id "A1"
            // the result is "P:GcSystemAnalogInput-A1".
            get { return String.Format("{0}:GcSystemAnalogInput-{1}", ParentAnalyzer.IdentificationTag, HardwareId); }
        }
        #endregion


        #region Data Handling

        /// <summary>
        /// Lazily scans the analyzer's applications once; later calls reuse the cached list until
        /// RefreshApplicationContainment replaces it.
        /// </summary>
        private List<int> getApplicationIdList()
        {
            if (_applicationIdList == null)
                _applicationIdList = fetchApplicationIdList();

            return _applicationIdList;
        }

        internal void AddApplicationIdToList(int appId)
        {
            // Goes through getApplicationIdList so the cache is populated before the new id is
            // added to it.
            SystemHardwareUtils.AddIdToList(getApplicationIdList(), appId);
            // Both string properties are derived from the id list, so both raise change
            // notifications to make bound views re-read them.
            PropertyHasChanged("ApplicationNames");
            PropertyHasChanged("ApplicationIds");
        }

        public bool IsUsedInApplication(int appId)
        {
            return SystemHardwareUtils.IsInList(getApplicationIdList(), appId);
        }

        // internal refreshing of Application containment
        public void RefreshApplicationContainment()
        {
            // Unlike getApplicationIdList, this always rescans, discarding any ids previously
            // added by AddApplicationIdToList.
            _applicationIdList = fetchApplicationIdList();
            PropertyHasChanged("ApplicationNames");
            PropertyHasChanged("ApplicationIds");
        }

        public string ApplicationIds
        {
            get
            {
                // Formatting needs the parent analyzer, which the utility uses to map ids to
                // application data.
                return SystemHardwareUtils.GetListOfApplicationIdsAsString(getApplicationIdList(), ParentAnalyzer);
            }
        }
        public string ApplicationNames
        {
            get
            {
                return SystemHardwareUtils.GetListOfApplicationNamesAsString(getApplicationIdList(), ParentAnalyzer);
            }
        }
        #endregion


        #region Properties
        /// <summary>
        /// ChanFormat has no setter; its value only comes from the fetched record.
        /// </summary>
        private static PropertyInfo<int?> chanFormatProperty =
            RegisterProperty<int?>(typeof(GcSystemAnalogInput), new PropertyInfo<int?>("ChanFormat", "ChanFormat"));
        public int? ChanFormat
        {
            get { return GetProperty(chanFormatProperty); }
        }

        private static PropertyInfo<IoDataType> dataTypeProperty = RegisterProperty(typeof(GcSystemAnalogInput), new PropertyInfo<IoDataType>("DataType", "DataType"));
        public IoDataType DataType
        {
            get { return GetProperty(dataTypeProperty); }
            set { SetProperty(dataTypeProperty, value); }
        }

        private static PropertyInfo<double?> fractionFullScaleProperty =
            RegisterProperty<double?>(typeof(GcSystemAnalogInput), new PropertyInfo<double?>("FractionFullScale", "FractionFullScale"));
        public double? FractionFullScale
        {
            get { return GetProperty(fractionFullScaleProperty); }
            set { SetProperty(fractionFullScaleProperty, value); }
        }

        public bool SupportsWriteValue
        {
            // Writing a value is allowed only when the decoded hardware id is a dummy one.
            get { return HardwareIdDecoded.IsDummy; }
        }

        private static PropertyInfo<string> hrdwrIdProperty = RegisterProperty(typeof(GcSystemAnalogInput), new PropertyInfo<string>("HardwareId", "HardwareId"));
        public string HardwareId
        {
            get { return GetProperty(hrdwrIdProperty); }
            // Clearing the cached decoder makes the next HardwareIdDecoded read decode the new id
            // rather than the old one.
            set { SetProperty(hrdwrIdProperty, value); hardwareIdDecoded = null; }
        }
        public string HardwareIdNorm
        {
            get { return SystemHardwareUtils.Norm(HardwareId); }
        }
        /// <summary>
        /// Decodes on first access and caches the result until HardwareId is set again.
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

        private static PropertyInfo<bool?> scanenableProperty = RegisterProperty(typeof(GcSystemAnalogInput), new PropertyInfo<bool?>("Scanenable", "Scanenable"));
        [GcTestProp("0.000", "9.000")]
        public bool? Scanenable
        {
            get { return GetProperty(scanenableProperty); }
            set { SetProperty(scanenableProperty, value); }
        }

        // Because Scan rate can be null we need to 'turn round' the getter and setter while in GUI.
        private static PropertyInfo<string> scanrateProperty__ = RegisterProperty(typeof(GcSystemAnalogInput), new PropertyInfo<string>("Scanrate__", "Scanrate__"));
        /// <summary>
        /// Text mirror of Scanrate for editing; the setter keeps the raw text and pushes the parsed
        /// number into Scanrate, so "250" gives Scanrate 250, while "abc" leaves the text as "abc",
        /// sets Scanrate to null and fails the scan rate rule.
        /// </summary>
        public string Scanrate__
        {
            get { return GetProperty(scanrateProperty__); }
            set
            {
                SetProperty(scanrateProperty__, value);
                SetProperty(scanrateProperty, TryParseNullable(value)); // could be null
            }
        }
        public int? TryParseNullable(string val)
        {
            int outValue;
            // int.TryParse fails on null, empty or non-numeric text, so those all give null
            // instead of throwing.
            return int.TryParse(val, out outValue) ? outValue : (int?)null;
        }

        private static PropertyInfo<int?> scanrateProperty = RegisterProperty(typeof(GcSystemAnalogInput), new PropertyInfo<int?>("Scanrate", "Scanrate"));
        [GcTestProp("0.000", "9.000")]
        public int? Scanrate
        {
            get { return GetProperty(scanrateProperty); }
            set { SetProperty(scanrateProperty, value); }
        }

        private static PropertyInfo<IoType> typeProperty = RegisterProperty(typeof(GcSystemAnalogInput), new PropertyInfo<IoType>("Type", "Type"));
        public IoType Type
        {
            get { return GetProperty(typeProperty); }
            set { SetProperty(typeProperty, value); }
        }

        private static PropertyInfo<IoStatus> statusProperty = RegisterProperty(typeof(GcSystemAnalogInput), new PropertyInfo<IoStatus>("Status", "Status"));
        /// <summary>
        /// Status is read-only here and is only set from the fetched record.
        /// </summary>
        public IoStatus Status
        {
            get { return GetProperty(statusProperty); }
        }

        private static PropertyInfo<bool?> exclusiveProperty = RegisterProperty(typeof(GcSystemAnalogInput), new PropertyInfo<bool?>("Exclusive", "Exclusive"));
        public bool? Exclusive
        {
            get { return GetProperty(exclusiveProperty); }
            set { SetProperty(exclusiveProperty, value); }
        }

        private static PropertyInfo<DateTime?> timeStampProperty =
            RegisterProperty<DateTime?>(typeof(GcSystemAnalogInput), new PropertyInfo<DateTime?>("Timestamp", "Timestamp"));
        public DateTime? Timestamp
        {
            // Read-only; only the fetched record supplies a timestamp.
            get { return GetProperty(timeStampProperty); }
        }
        /// <summary>
        /// Depends on the parent analyzer's capabilities, so it needs ParentAnalyzer to be set.
        /// </summary>
        public bool SupportsTimestamp { get { return ParentAnalyzer.Capabilities.Capabilities.SupportsTimestamp; } }
        #endregion

        #region Validation Rules
        protected override void AddBusinessRules()
        {
            // always call base  
            base.AddBusinessRules();

            // unique HardwareID
            ValidationRules.AddRule<GcSystemAnalogInput>(
                (GcSystemAnalogInput obj, RuleArgs args) =>
                {
                    // Defaults to valid, so an item whose parent is not a list of this type always
                    // passes the uniqueness check.
                    bool valueOk = true;
                    // Is this rule being called during deserialization? Ignore.
                    var list = obj.ParentObject as IList<GcSystemAnalogInput>;
                    if (list != null)
                    {
                        // The count includes this object itself, so 1 means unique; with two items
                        // both holding "A1" the count is 2 and this item is marked invalid.
                        valueOk = list.Count(x => x.HardwareId == obj.HardwareId) <= 1;
                        if (!valueOk)
                            args.Description = "Duplicate id error";
                    }
                    return valueOk;
                },
                hrdwrIdProperty); // trigger on change of this property

            // rule to check scanrate__ is parseable
            ValidationRules.AddRule<GcSystemAnalogInput>(
                (GcSystemAnalogInput obj, RuleArgs args) =>
                {
                    // Blank text is accepted, matching the setter, which maps it to a null
                    // Scanrate.
                    if (String.IsNullOrWhiteSpace(obj.Scanrate__))
                        return true;

                    int outScanrate;
                    bool valueOk = int.TryParse(obj.Scanrate__, out outScanrate);
                    return valueOk;
                },
                new RuleArgs(scanrateProperty__) { Description = "Scanrate must be integer", Severity = RuleSeverity.Error });

        }


        // Call service methods etc to check rules here.
        // We want non-validating entities to be able to call this.
        public void ValidationCheckRules()
        {
            // Public entry point so other code can re-run every rule registered in
            // AddBusinessRules.
            ValidationRules.CheckRules();
        }
        #endregion


        #region Overrides
        public override string ToString()
        {
            // Appends the hardware id in quotes only when one is set, otherwise falls back to the
            // base text.
            return HardwareId != null ? String.Format("{0}: '{1}'", base.ToString(), HardwareId) : base.ToString();
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Private so that instances come only through the data portal factory methods below.
        /// </summary>
        private GcSystemAnalogInput()
        { /* require use of factory method */ }

        internal static GcSystemAnalogInput BuildSystemAnalogInput(GcAnalyzer analyzer, GcSystemAnalogInputList gcSysAi, IDtoGcSysAi dto)
        {
            // The data portal creates the instance and calls Child_Fetch with the analyzer and
            // record.
            return DataPortal.FetchChild<GcSystemAnalogInput>(analyzer, dto);
        }

        public static GcSystemAnalogInput CreateObject(GcAnalyzer analyzer, string hardwareId, IoType type)
        {
            // The data portal creates the instance and calls Child_Create with these three
            // arguments.
            return DataPortal.CreateChild<GcSystemAnalogInput>(analyzer, hardwareId, type);
        }

        /// <summary>
        /// Initialises a new input with defaults of a 4 to 20 mA data type and not exclusive; other
        /// fields stay unset.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, string hardwareId, IoType type)
        {
            var logger = Logging.GetInstance();
            var eh = new EH(logger);

            ParentAnalyzer = analyzer;
            LoadProperty(typeProperty, type);
            LoadProperty(hrdwrIdProperty, hardwareId); // do this one first since hardwareIdDecoded depends on this one
            LoadProperty(dataTypeProperty, IoDataType.MiliAmpere4To20);
            LoadProperty(exclusiveProperty, false);
            hardwareIdDecoded = new HardwareIdDecoder(hardwareId); // do this one after above hrdwrIdProperty // we decode earlier than usual
            eh.Exit();
        }
        /// <summary>
        /// Copies every field from the record using LoadProperty, which sets values without marking
        /// the object dirty.
        /// </summary>
        private void Child_Fetch(GcAnalyzer analyzer, IDtoGcSysAi dto)
        {
            var logger = Logging.GetInstance();
            var eh = new EH(logger);
            eh.Check_NotNull(dto, "dto was null");

            ParentAnalyzer = analyzer;
            LoadProperty(hrdwrIdProperty, dto.HardwareId); // do this one first since hardwareIdDecoded depends on this one
            hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);// do this one after above hrdwrIdProperty 
            LoadProperty(typeProperty, dto.Type);
            LoadProperty(statusProperty, dto.Status);
            LoadProperty(chanFormatProperty, dto.ChanFormat);
            LoadProperty(fractionFullScaleProperty, dto.FractionFullScale);
            LoadProperty(dataTypeProperty, dto.DataType);
            LoadProperty(scanenableProperty, dto.Scanenable);
            LoadProperty(scanrateProperty, dto.Scanrate);
            LoadProperty(exclusiveProperty, dto.Exclusive);
            LoadProperty(timeStampProperty, dto.Timestamp);

            _applicationIdList = null;   // refetch id list on demand (i.e. when first needed).

            // run validation rules to make sure object is in a valid state
            this.ValidationRules.CheckRules();

            eh.Exit();
        }


        private void Child_Update()
        {
            // Resolves the accessor for the analyzer's implementation; Update, Insert and
            // DeleteSelf all follow this pattern and pass the object itself, since it implements
            // the record interface.
            var accessor = (IDtoGcSysAiAccessor)Lookup.CreateObject(typeof(IDtoGcSysAiAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.UpdateObject(this);
        }

        private void Child_Insert()
        {
            var accessor = (IDtoGcSysAiAccessor)Lookup.CreateObject(typeof(IDtoGcSysAiAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.InsertObject(this);
        }

        private void Child_DeleteSelf()
        {
            var accessor = (IDtoGcSysAiAccessor)Lookup.CreateObject(typeof(IDtoGcSysAiAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.DeleteObject(this);
        }
        #endregion

        #region Local variables and methods

        private List<int> fetchApplicationIdList()
        {
            // Without a parent analyzer there is nothing to scan, so the result is an empty list,
            // which getApplicationIdList then caches.
            if (ParentAnalyzer == null)
                return new List<int>();

            List<int> result = checkSystemAnalogInputForApplicationId(ParentAnalyzer);

            return result;
        }

        private List<int> checkSystemAnalogInputForApplicationId(GcAnalyzer analyzer)
        {
            // Collects distinct ids of applications that have an analog input with exactly this
            // hardware id; if application 3 references it twice and application 5 once, the result
            // is [3, 5].
            List<int> outList = new List<int>();
            var applicationList = analyzer.ApplicationInfoList;

            foreach (GcApplicationInfo applicationInfo in applicationList)
            {
                var app = applicationInfo.Application;
                var analogInputList = app.ApplicationHardware.AnalogInputList;
                foreach (GcAnalogInput analogInput in analogInputList)
                    if (analogInput.HardwareId == this.HardwareId && !outList.Contains(analogInput.ApplicationId))
                        outList.Add(analogInput.ApplicationId);

            }
            return outList;
        }
        #endregion
    }
    #endregion

    #region GcSystemAnalogInputList
    /* Slave Ai */
    [Serializable]
    public class GcSystemAnalogInputList : GcBusinessListBase<GcSystemAnalogInputList, GcSystemAnalogInput>
    {
        public static GcSystemAnalogInputList BuildSystemAnalogInputList(GcAnalyzer analyzer)
        {
            var crit = new DtoGcSysAiCriteria();
            // The data portal calls Child_Fetch with this criteria object and the analyzer.
            return DataPortal.FetchChild<GcSystemAnalogInputList>(crit, analyzer);
        }
        #region Factory Methods

        private GcSystemAnalogInputList()
        { }

        /// <summary>
        /// Builds its own criteria with QueryAll set, so every record the accessor returns becomes
        /// an item of this list.
        /// </summary>
        private void Child_Fetch(DtoGcSysAiCriteria criteria, GcAnalyzer analyzer)
        {
            OBJECT.CS3Trace(this);
            var logger = Logging.GetInstance();
            var eh = new EH(logger);

            var accessor = (IDtoGcSysAiAccessor)Lookup.CreateObject(typeof(IDtoGcSysAiAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());
            var crit = new DtoGcSysAiCriteria();
            crit.QueryAll = true;
            var resultList = accessor.QueryList(crit);
            // List change events are off while items are added in bulk and turned back on
            // afterwards, so listeners are not notified once per item during loading.
            RaiseListChangedEvents = false;
            foreach (var x in resultList)
            {
                // Each item is built through the child fetch path, so its fields are loaded and
                // its rules run before it is added.
                var gcSysAi = GcSystemAnalogInput.BuildSystemAnalogInput(analyzer, this, x);
                Add(gcSysAi);
            }
            RaiseListChangedEvents = true;
            eh.Exit();
        }
        #endregion
    }
    #endregion

}
