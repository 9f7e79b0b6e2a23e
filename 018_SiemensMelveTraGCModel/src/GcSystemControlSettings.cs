/*
 * Holds the analyzer-wide control settings (identity, name, logical ID, language, device type,
 * serial number, fault and warning output IDs, startup delay, Modbus TCP flag) as a CSLA child
 * object. BuildSystemControlSettings goes through DataPortal.FetchChild into Child_Fetch, which
 * records the parent analyzer and loads one settings record from an accessor. Child_Update writes
 * the whole object back through the same kind of accessor. Both data-access paths build the
 * accessor from the parent analyzer's implementation and connection, so ParentAnalyzer must be set
 * before GetAccessor runs. A validation rule keeps LogicalId within 1..65535 and marks a broken
 * bound as critical.
 */
using System;
using System.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// BL object containing the general analyzer properties.
    /// </summary>
    [Serializable]
    public class GcSystemControlSettings : GcBusinessBase<GcSystemControlSettings>, IDtoGcSystemControlSettings
    {
        #region Business Properties
        private static readonly PropertyInfo<int> idProperty = RegisterProperty(o => o.Id);
        /// <summary>
        ///   The Id of the Gc System Control Settings.
        /// </summary>
        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        private static readonly PropertyInfo<DateTime?> downDateProperty = RegisterProperty(o => o.DownDate);
        /// <summary>
        ///   The DownDate.
        /// </summary>
        public DateTime? DownDate
        {
            get { return GetProperty(downDateProperty); }
            set { SetProperty(downDateProperty, value); }
        }


        private static readonly PropertyInfo<string> nameProperty = RegisterProperty(o => o.Name);
        /// <summary>
        ///   The Gas Chromatograph Name.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        private static readonly PropertyInfo<int?> logicalIdProperty = RegisterProperty(o => o.LogicalId);
        /// <summary>
        ///   The Logical ID.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public int? LogicalId
        {
            get { return GetProperty(logicalIdProperty); }
            set { SetProperty(logicalIdProperty, value); }
        }


        private static readonly PropertyInfo<LanguageCountryCodeType> languageCountryCodeProperty = RegisterProperty(o => o.LanguageCountryCode);
        /// <summary>
        ///   The specific UI country.
        /// </summary>
        public LanguageCountryCodeType LanguageCountryCode
        {
            get { return GetProperty(languageCountryCodeProperty); }
            set { SetProperty(languageCountryCodeProperty, value); }
        }


        private static readonly PropertyInfo<AnalyzerDeviceType> analyzerDeviceTypeProperty = RegisterProperty(o => o.AnalyzerDeviceType);
        /// <summary>
        ///   The Analyzer Device Type.
        /// </summary>
        public AnalyzerDeviceType AnalyzerDeviceType
        {
            get { return GetProperty(analyzerDeviceTypeProperty); }
            set { SetProperty(analyzerDeviceTypeProperty, value); }
        }

        private static readonly PropertyInfo<string> serialNumberProperty = RegisterProperty(o => o.SerialNumber);
        /// <summary>
        ///   The Analyzer SerialNumber.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public string SerialNumber
        {
            get { return GetProperty(serialNumberProperty); }
            set { SetProperty(serialNumberProperty, value); }
        }

        private static readonly PropertyInfo<string> faultDoProperty = RegisterProperty(o => o.FaultDo);
        /// <summary>
        ///   FaultDO logical ID.
        /// </summary>
        public string FaultDo
        {
            get
            {
                // Empty string and null both read as null, so callers only need to test for null;
                // the setter stores the value unchanged, so an empty string is still held
                // internally.
                var value = GetProperty(faultDoProperty);
                if (String.Empty == value) return null;
                return value;
            }
            set { SetProperty(faultDoProperty, value); }
        }

        private static readonly PropertyInfo<string> warningDoProperty = RegisterProperty(o => o.WarningDo);
        /// <summary>
        ///   WarningDO Logical ID.
        /// </summary>
        public string WarningDo
        {
            get
            {
                // Same empty-to-null mapping as FaultDo.
                var value = GetProperty(warningDoProperty);
                if (String.Empty == value) return null;
                return value;
            }
            set { SetProperty(warningDoProperty, value); }
        }

        private static readonly PropertyInfo<int?> startupDelayProperty = RegisterProperty(o => o.StartupDelay);
        /// <summary>
        ///   The StartupDelay.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public int? StartupDelay
        {
            get { return GetProperty(startupDelayProperty); }
            set { SetProperty(startupDelayProperty, value); }
        }

        /// <summary>
        /// The property is implemented explicitly, so the registration lambda casts to the
        /// interface; the value can only be read or set through an IDtoGcSystemControlSettings
        /// reference.
        /// </summary>
        private static readonly PropertyInfo<bool> enableModbusTcpProperty = RegisterProperty<bool>(o => ((IDtoGcSystemControlSettings)o).EnableModbusTcp);
        /// <summary>
        ///   True if Modbus TCP extension should be enabled.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        bool IDtoGcSystemControlSettings.EnableModbusTcp
        {
            get { return GetProperty(enableModbusTcpProperty); }
            set { SetProperty(enableModbusTcpProperty, value); }
        }

        /// <summary>
        ///   AnalyzerCapabilities
        /// </summary>
        public IAnalyzerCapabilities AnalyzerCapabilities
        {
            get
            {
                // Returns null when the object has no parent analyzer or the parent has no
                // capabilities object, so callers must handle a null result.
                if ((ParentAnalyzer != null) && (ParentAnalyzer.Capabilities != null))
                {
                    return ParentAnalyzer.Capabilities.Capabilities;
                }

                return null;
            }
        }

        /// <summary>
        ///   Gets a value indicating whether GC supports P-SOS system
        /// </summary>
        public bool SupportsPSosSystem
        {
            // Reads the capability chain directly, so ParentAnalyzer, its Capabilities and their
            // Capabilities must all be non-null when this is called.
            get { return this.ParentAnalyzer.Capabilities.Capabilities.SupportsPSosSystem; }
        }
        #endregion

        #region Business Rules
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // The rule is attached to LogicalId only, so it is evaluated for that property, for
            // example when it is set through SetProperty.
            ValidationRules.AddRule(CheckLogicalIdBoundaries<GcSystemControlSettings>, new RuleArgs(logicalIdProperty));
        }

        private static bool CheckLogicalIdBoundaries<T>(T target, RuleArgs e) where T : GcSystemControlSettings
        {
            var isValid = true;

            // LogicalId is nullable: a comparison with null is false, so null passes both checks
            // and counts as valid. For example 0 fails the lower bound, 70000 fails the upper
            // bound, and 1 and 65535 pass; no value can fail both checks.
            if (target.LogicalId < 1)
            {
                e.Description = MessageBuilder.BuildMessage(
                    "steValidation_GcSystemControlSettings_CheckLogicalIdBoundaries_MinValue",
                    "The 'Logical ID' has to be greater than or equal to 1.");
                isValid = false;
            }

            if (target.LogicalId > 65535)
            {
                e.Description = MessageBuilder.BuildMessage(
                    "steValidation_GcSystemControlSettings_CheckLogicalIdBoundaries_MaxValue",
                    "The 'Logical ID' has to be less than or equal to 65535.");
                isValid = false;
            }

            return isValid;
        }

        public override bool IsRuleCritical(BrokenRule brokenRule)
        {
            // A broken rule counts as critical only when it is on LogicalId and its rule name
            // contains the boundary method's name; every other broken rule returns false, and the
            // base implementation is not consulted.
            if ((brokenRule.Property == logicalIdProperty.Name) && (brokenRule.RuleName.Contains("CheckLogicalIdBoundaries")))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Private, so instances come only from BuildSystemControlSettings through the data portal.
        /// </summary>
        private GcSystemControlSettings()
        {
        }
        internal static GcSystemControlSettings BuildSystemControlSettings(GcAnalyzer analyzer)
        {
            // The analyzer is passed on as the argument of Child_Fetch.
            return DataPortal.FetchChild<GcSystemControlSettings>(analyzer);
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Retrieves the information for the given object from the persistence layer and populates itself with this data.
        /// </summary>
        /// <remarks>
        /// Called as a part of child Fetch And Refresh operations.
        /// </remarks>
        protected void Child_Fetch(GcAnalyzer analyzer)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // Must come before GetAccessor, which reads the parent's Implementation and
            // connection.
            ParentAnalyzer = analyzer;  

            // This behavior prevents IDs from being overwritten with the data from the accessor
            MarkAsChild();

            IDtoGcSystemControlSettingsAccessor acc = GetAccessor();
            // Uses empty criteria, so the accessor returns the single settings record for the
            // connected analyzer.
            var controlSettings = acc.ReadObject(new DtoGcSystemControlSettingsCriteria());

            // LoadProperty sets the values without running validation rules or marking the object
            // changed, so a freshly fetched object starts clean.
            LoadProperty(idProperty, controlSettings.Id);
            LoadProperty(nameProperty, controlSettings.Name);
            LoadProperty(logicalIdProperty, controlSettings.LogicalId);
            LoadProperty(languageCountryCodeProperty, controlSettings.LanguageCountryCode);
            LoadProperty(analyzerDeviceTypeProperty, controlSettings.AnalyzerDeviceType);
            LoadProperty(serialNumberProperty, controlSettings.SerialNumber);
            LoadProperty(faultDoProperty, controlSettings.FaultDo);
            LoadProperty(warningDoProperty, controlSettings.WarningDo);
            LoadProperty(startupDelayProperty, controlSettings.StartupDelay);
            LoadProperty(enableModbusTcpProperty, controlSettings.EnableModbusTcp);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Updates in the database all changes made to the object.
        /// </summary>
        /// <remarks>
        /// You can override this method to provide more implementation. It is better to
        /// override DataPortal_Update to ensure that all aspects of the Update operation
        /// are handled.
        /// </remarks>
        protected void Child_Update()
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            IDtoGcSystemControlSettingsAccessor acc = GetAccessor();
            // The object passes itself as the DTO, so the accessor sees the current property
            // values, with FaultDo and WarningDo reading as null when empty.
            acc.UpdateObject(this);
            
            trace.Debug(msg => "End");
        }

        private IDtoGcSystemControlSettingsAccessor GetAccessor()
        {
          // A new accessor is created on each call, resolved from the interface type and the
          // parent analyzer's implementation, then bound to its connection before use.
          IDtoGcSystemControlSettingsAccessor acc = (IDtoGcSystemControlSettingsAccessor)Lookup.CreateObject(typeof(IDtoGcSystemControlSettingsAccessor), ParentAnalyzer.Implementation);

          acc.SetConnection(ParentAnalyzer.GetConnection());
          return acc;
        }
        #endregion

    }
}
