/*
 * Holds one host setting of a parent analyzer as a CSLA child business object, together with the
 * list that owns these settings. The list's fetch asks an accessor for the stored records and
 * builds one child per record through the data portal, while AddItem creates a new child with
 * default values and the next free id. Each child keeps the parent analyzer, which it uses for its
 * identification tag and its capability flags, and from which it gets an accessor and connection
 * when the portal calls its insert, update or delete step. The validation rules check the ranges
 * of Loop and Unit, and check that no other item in the owning list has the same Id.
 */
using System;
using System.Linq;
using Csla;
using Csla.Core;
using Siemens.MelveTra.GC.CommonUtilities;
using Csla.Validation;
using static Csla.Validation.CommonRules;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcHostSetting : GcBusinessBase<GcHostSetting>, IDtoGcHostSetting, IHasIdentificationTag
    {
        /// <summary>
        /// Joins the parent analyzer's tag with this Id, e.g. parent tag "A1" and Id 3 give
        /// "A1:GcHostSetting-3"; ParentAnalyzer must already be set, which the create and fetch
        /// steps do.
        /// </summary>
        public string IdentificationTag { get { return string.Format("{0}:GcHostSetting-{1}", ParentAnalyzer.IdentificationTag, Id); } }

        private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
        public int Id 
        { 
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }
        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }
        private static PropertyInfo<int?> loopProperty = RegisterProperty<int?>(o => o.Loop);
        public int? Loop
        {
            get { return GetProperty(loopProperty); }
            set { SetProperty(loopProperty, value); }
        }
        private static PropertyInfo<int?> unitProperty = RegisterProperty<int?>(o => o.Unit);
        public int? Unit
        {
            get { return GetProperty(unitProperty); }
            set { SetProperty(unitProperty, value); }
        }
        private static PropertyInfo<string> addressProperty = RegisterProperty<string>(o => o.Address);
        /// <summary>
        /// Read-only to callers: the value is set only by the create and fetch steps through
        /// LoadProperty.
        /// </summary>
        public string Address
        {
            get { return GetProperty(addressProperty); }
        }
        private static PropertyInfo<HostType> typeProperty = RegisterProperty<HostType>(o => o.Type);
        public HostType Type
        {
            get { return GetProperty(typeProperty); }
            set { SetProperty(typeProperty, value); }
        }
        private static PropertyInfo<bool?> enabledProperty = RegisterProperty<bool?>(o => o.Enabled);
        [GcTestProp("0.000", "9.000")]
        public bool? Enabled 
        { 
            get { return GetProperty(enabledProperty); }
            set { SetProperty(enabledProperty, value); }
        }
        private static PropertyInfo<bool?> logTransmissionProperty = RegisterProperty<bool?>(o => o.LogTransmission);
        [GcTestProp("0.000", "9.000")]
        public bool? LogTransmission 
        { 
            get { return GetProperty(logTransmissionProperty); }
            set { SetProperty(logTransmissionProperty, value); }
        }
        private static PropertyInfo<double?> scaleFactorProperty = RegisterProperty<double?>(o => o.ScaleFactor);
        [GcTestProp("0.000", "9.000")]
        public double? ScaleFactor
        {
            get { return GetProperty(scaleFactorProperty); }
            set { SetProperty(scaleFactorProperty, value); }
        }
        private static PropertyInfo<int?> analyzerIdProperty = RegisterProperty<int?>(o => o.AnalyzerId);
        public int? AnalyzerId
        {
            get { return GetProperty(analyzerIdProperty); }
            set { SetProperty(analyzerIdProperty, value); }
        }
        private static PropertyInfo<DateTime?> lastUsedProperty = RegisterProperty<DateTime?>(o => o.LastUsed);
        public DateTime? LastUsed
        {
            get { return GetProperty(lastUsedProperty); }
            set { SetProperty(lastUsedProperty, value); }
        }

        /// <summary>
        /// Both flags are read from the parent analyzer's capabilities on every call, so they
        /// change if the analyzer's capabilities change.
        /// </summary>
        public bool SupportsLastUsed { get { return (ParentAnalyzer.Capabilities.Capabilities).SupportsLastUsed; } }
        public bool SupportsHostTypeItemExternalResults { get { return (ParentAnalyzer.Capabilities.Capabilities).SupportsHostTypeItemExternalResults; } }

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            
            // Valid when the setting has no parent, or the parent is not a GcHostSettingList;
            // otherwise it counts the list items with this Id, e.g. Ids 1, 2, 2 give a count of 2
            // for each item with Id 2, so both fail.
            ValidationRules.AddRule(delegate(GcHostSetting obj, RuleArgs args)
            {
                bool result = true;
                if (obj.ParentObject != null)
                {
                    args.Description = "Duplicate id error";
                    var parent = (obj.ParentObject as GcHostSettingList);
                    if (parent != null) result = (from x in parent where x.Id == obj.Id select x).Count() <= 1;
                }
                return result;
            }, idProperty);

            // Loop must lie in 0 to 8 and Unit in 0 to 31, both ends included.
            ValidationRules.AddRule(GcCommonRules.NullableIntegerMinValue, new IntegerMinValueRuleArgs(loopProperty, 0));
            ValidationRules.AddRule(GcCommonRules.NullableIntegerMaxValue, new IntegerMaxValueRuleArgs(loopProperty, 8));
            ValidationRules.AddRule(GcCommonRules.NullableIntegerMinValue, new IntegerMinValueRuleArgs(unitProperty, 0));
            ValidationRules.AddRule(GcCommonRules.NullableIntegerMaxValue, new IntegerMaxValueRuleArgs(unitProperty, 31));

        }

        private GcHostSetting()
        { /* Require use of factory method */ }

        #region Factory Methods

        /// <summary>
        /// The data portal passes both arguments on to Child_Fetch, which loads the properties from
        /// the record.
        /// </summary>
        internal static GcHostSetting BuildHostSetting(GcAnalyzer analyzer, IDtoGcHostSetting elem)
        {
            return DataPortal.FetchChild<GcHostSetting>(analyzer, elem);
        }

        /// <summary>
        /// The data portal passes both arguments on to Child_Create; nextId comes from AddItem in
        /// the list.
        /// </summary>
        internal static GcHostSetting CreateHostSetting(GcAnalyzer analyzer, int nextId)
        {
            return DataPortal.CreateChild<GcHostSetting>(analyzer, nextId);
        }

        #endregion

        #region Data Access

        protected void Child_Create(GcAnalyzer analyzer, int id)
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // LoadProperty sets values without running rules, so the rules are run once with
            // CheckRules after every default is in place.
            ParentAnalyzer = analyzer;
            LoadProperty(idProperty, id);
            LoadProperty(nameProperty, String.Empty);
            LoadProperty(loopProperty, 0);
            LoadProperty(unitProperty, 0);
            LoadProperty(addressProperty, String.Empty);
            LoadProperty(typeProperty, HostType.Unknown);
            LoadProperty(enabledProperty, false);
            LoadProperty(logTransmissionProperty, false);
            // ScaleFactor, AnalyzerId and LastUsed start as null, not as zero.
            LoadProperty(scaleFactorProperty, default(double?));
            LoadProperty(analyzerIdProperty, default(int?));
            LoadProperty(lastUsedProperty, default(DateTime?));

            trace.Debug(msg => "End");

            ValidationRules.CheckRules();
        }

        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcHostSetting dto)
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // Unlike Child_Create, no rules are checked here; the owning list checks every item
            // once its fetch has added all of them.
            ParentAnalyzer = analyzer;
            LoadProperty(idProperty, dto.Id);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(loopProperty, dto.Loop);
            LoadProperty(unitProperty, dto.Unit);
            LoadProperty(addressProperty, dto.Address);
            LoadProperty(typeProperty, dto.Type);
            LoadProperty(enabledProperty, dto.Enabled);
            LoadProperty(logTransmissionProperty, dto.LogTransmission);
            LoadProperty(scaleFactorProperty, dto.ScaleFactor);
            LoadProperty(analyzerIdProperty, dto.AnalyzerId);
            LoadProperty(lastUsedProperty, dto.LastUsed);

            trace.Debug(msg => "End");
        }

        protected void Child_Update()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // A new accessor is made on each call, so each of these steps uses the parent
            // analyzer's connection as it is at that moment.
            IDtoGcHostSettingAccessor accessor = GetAccessor();
            accessor.UpdateObject(this);

            trace.Debug(msg => "End");
        }

        protected void Child_Insert()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            IDtoGcHostSettingAccessor accessor = GetAccessor();

            // First we must temporarily remove the analyzerId (as it is an FK) until host settings can be inserted; OG-756
            var tempId = AnalyzerId;
            // AnalyzerId is changed through its setter, so the usual property rules and change
            // tracking apply, and the value is restored below only when it was not null before.
            AnalyzerId = null;
            accessor.InsertObject(this);

            // Finish up the add by replacing the analyzerId and update database
            if (tempId != null)
            {
                AnalyzerId = tempId;
                // The second write stores the restored AnalyzerId on the row that InsertObject has
                // just added.
                accessor.UpdateObject(this);
            }

            trace.Debug(msg => "End");
        }

        protected void Child_DeleteSelf()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            IDtoGcHostSettingAccessor accessor = GetAccessor();
            accessor.DeleteObject(this);

            trace.Debug(msg => "End");
        }

        private IDtoGcHostSettingAccessor GetAccessor()
        {
            // The accessor type is looked up by the parent analyzer's Implementation value, so it
            // needs ParentAnalyzer to be set.
            IDtoGcHostSettingAccessor accessor = (IDtoGcHostSettingAccessor)Lookup.CreateObject(typeof(IDtoGcHostSettingAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            return accessor;
        }

        #endregion
    }

    [Serializable]
    public class GcHostSettingList : GcBusinessListBase<GcHostSettingList, GcHostSetting>
    {
        private GcHostSettingList()
        { /* Require use of factory method */ }

        #region Factory Methods

        /// <summary>
        /// The data portal passes the analyzer on to the list's Child_Fetch.
        /// </summary>
        internal static GcHostSettingList GetGcHostSettingList(GcAnalyzer analyzer)
        {
            return DataPortal.FetchChild<GcHostSettingList>(analyzer);
        }

        /// <summary>
        /// Gives the new item one more than the largest Id in the list, or 1 when the list is
        /// empty; e.g. Ids 1, 4, 2 give 5, and gaps such as 3 are not filled.
        /// </summary>
        public GcHostSetting AddItem()
        {
            int id = 1;
            
            if (this.Count > 0) id = (from p in this select p.Id).Max() + 1;

            // The new item takes the list's ParentAnalyzer, so the list must already have one.
            GcHostSetting item = GcHostSetting.CreateHostSetting(ParentAnalyzer, id);
            Add(item);

            return item;
        }

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            // The list builds its own accessor from the analyzer passed in, since its items do not
            // exist yet.
            IDtoGcHostSettingAccessor accessor = (IDtoGcHostSettingAccessor)Lookup.CreateObject(typeof(IDtoGcHostSettingAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());

            // Queries with a new criteria object on which no values are set.
            var dtoList = accessor.QueryList(new DtoGcHostSettingCriteria());

            // List change events are turned off while items are added, so no event is raised for
            // each item, and turned on again at the end.
            RaiseListChangedEvents = false;
            foreach (var dto in dtoList)
            {                
                GcHostSetting item = GcHostSetting.BuildHostSetting(analyzer, dto);
                Add(item);
            }
            // Rules run only after the whole list is loaded, so each item's duplicate-id check
            // counts against every item that was fetched.
            foreach (GcHostSetting hostSetting in this)
            {
                hostSetting.CheckValidationRules();
            }
            RaiseListChangedEvents = true;
        }

        #endregion
    }
}
