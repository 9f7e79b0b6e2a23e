/*
 * Exposes an analyzer's editable system settings (daylight-saving on/off strings, time zone
 * offset, syslog flag, database save options) as a CSLA child business object. The owning analyzer
 * creates it through BuildSystemInfoSettings, and the data portal then runs Child_Fetch.
 * Child_Fetch records the analyzer in ParentAnalyzer, reads a DTO through an accessor, and loads
 * each field without triggering change tracking. Child_Update later hands the object itself to the
 * same kind of accessor as the DTO to write. Both data methods and the Supports* flags depend on
 * ParentAnalyzer, so fetching must come first.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcSystemInfoSettings : GcBusinessBase<GcSystemInfoSettings>, IDtoGcSystemInfoSettings
    {

        private static PropertyInfo<int> idProperty =
           RegisterProperty<int>(o => o.Id);

        private static PropertyInfo<String> daylightOnProperty =
           RegisterProperty<String>(o => o.DaylightOn);

        private static PropertyInfo<String> daylightOffProperty =
           RegisterProperty<String>(o => o.DaylightOff);

        private static PropertyInfo<int?> timeZoneMinutesWestProperty =
           RegisterProperty<int?>(o => o.TimeZoneMinutesWest);

        private static PropertyInfo<bool> sysLogProperty =
           RegisterProperty<bool>(o => o.SysLog);

        private static PropertyInfo<String> dbSaveOptionsProperty =
           RegisterProperty<String>(o => o.DbSaveOptions);

        /// <summary>
        /// Two validation rules run the same daylight-saving check, one on DaylightOn and one on
        /// DaylightOff, so each property is validated and reported on its own.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule<GcSystemInfoSettings>(ProperDstExpression<GcSystemInfoSettings>, new RuleArgs(daylightOnProperty));
            ValidationRules.AddRule<GcSystemInfoSettings>(ProperDstExpression<GcSystemInfoSettings>, new RuleArgs(daylightOffProperty));
        }

        /// <summary>
        /// The target property is read by name through reflection rather than through a typed
        /// getter, which lets one method serve both DST properties. If DaylightOn holds "x" and
        /// GcTimeHandler rejects it, the broken-rule text is "Invalid daylight saving time setting.
        /// (DaylightOn x)".
        /// </summary>
        private static bool ProperDstExpression<T>(T target, RuleArgs e) where T : GcSystemInfoSettings
        {
            var value = Utilities.CallByName(target, e.PropertyName, CallType.Get) as string;
            if (GcTimeHandler.DstStringIsValid(value))
                return true;

            e.Description = String.Format("Invalid daylight saving time setting. ({0} {1})", e.PropertyName, value);
            return false;
        }


        #region Properties

        public int Id
        {
            get { return GetProperty<int>(idProperty); }
            set { SetProperty<int>(idProperty, value); }
        }

        public string DaylightOn
        {
            get { return GetProperty<String>(daylightOnProperty); }
            set { SetProperty<String>(daylightOnProperty, value); }
        }
        public string DaylightOff
        {
            get { return GetProperty<String>(daylightOffProperty); }
            set { SetProperty<String>(daylightOffProperty, value); }
        }

        [GcTestProp("0.000", "9.000")]
        public int? TimeZoneMinutesWest
        {
            get { return GetProperty<int?>(timeZoneMinutesWestProperty); }
            set { SetProperty<int?>(timeZoneMinutesWestProperty, value); }
        }

        [GcTestProp("0.000", "9.000")]
        public bool SysLog
        {
            get { return GetProperty<bool>(sysLogProperty); }
            set { SetProperty<bool>(sysLogProperty, value); }
        }

        public string DbSaveOptions
        {
            get { return GetProperty<String>(dbSaveOptionsProperty); }
            set { SetProperty<String>(dbSaveOptionsProperty, value); }
        }

        /// <summary>
        /// The three Supports* flags are read live from the parent analyzer's capabilities and are
        /// not stored fields, so they are meaningful only after Child_Fetch has set ParentAnalyzer.
        /// </summary>
        public bool SupportsBiosVersion
        {
            get { return ParentAnalyzer.Capabilities.Capabilities.SupportsBiosVersion; }
        }

        public bool SupportsPSosSystem
        {
            get { return ParentAnalyzer.Capabilities.Capabilities.SupportsPSosSystem; }
        }
        public bool SupportsDbSaveOptions
        {
            get { return ParentAnalyzer.Capabilities.Capabilities.SupportsDbSaveOptions; }
        }



        #endregion



        #region Constructor and Factory Methods

        private GcSystemInfoSettings() { } // Use factory methods and DataPortal

        /// <summary>
        /// DataPortal.FetchChild builds the instance through the private constructor and then calls
        /// Child_Fetch with the same analyzer.
        /// </summary>
        internal static GcSystemInfoSettings BuildSystemInfoSettings(GcAnalyzer analyzer)
        {

            return DataPortal.FetchChild<GcSystemInfoSettings>(analyzer);

        }



        #endregion

        #region Data Access

        protected void Child_Fetch(GcAnalyzer analyzer)
        {
            OBJECT.CS3Trace(this).Debug(msg => "Begin");
            // ParentAnalyzer must be assigned before GetAccessor runs, because the accessor's
            // implementation type and its connection both come from it.
            ParentAnalyzer = analyzer;
            MarkAsChild();

            IDtoGcSystemInfoSettingsAccessor accessor = GetAccessor();
            IDtoGcSystemInfoSettings dto = accessor.ReadObject(new DtoGcSystemInfoSettingsCriteria());

            // LoadProperty fills values without marking the object dirty or running rules, so a
            // freshly fetched object starts clean.
            LoadProperty<int>(idProperty, dto.Id);

            LoadProperty<string>(daylightOnProperty, dto.DaylightOn);
            LoadProperty<string>(daylightOffProperty, dto.DaylightOff);
            LoadProperty<int?>(timeZoneMinutesWestProperty, dto.TimeZoneMinutesWest);
            LoadProperty<bool>(sysLogProperty, dto.SysLog);
            LoadProperty<string>(dbSaveOptionsProperty, dto.DbSaveOptions);

            OBJECT.CS3Trace(this).Debug(msg => "End");
        }

        protected void Child_Update()
        {
            OBJECT.CS3Trace(this).Debug(msg => "Begin");

            IDtoGcSystemInfoSettingsAccessor accessor = GetAccessor();

            // The object itself is passed as the DTO because the class implements
            // IDtoGcSystemInfoSettings.
            accessor.UpdateObject(this);

            OBJECT.CS3Trace(this).Debug(msg => "End");
        }


        /// <summary>
        /// A new accessor is created and connected on every call; none is cached between fetch and
        /// update.
        /// </summary>
        private IDtoGcSystemInfoSettingsAccessor GetAccessor()
        {
            IDtoGcSystemInfoSettingsAccessor accessor = (IDtoGcSystemInfoSettingsAccessor)Lookup.CreateObject(typeof(IDtoGcSystemInfoSettingsAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            return accessor;
        }   
        #endregion

    }
}
