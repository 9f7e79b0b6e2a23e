/*
 * Exposes user-scoped preferences as typed properties over the string-keyed store of
 * ApplicationSettingsBase. Each getter reads this[name] and casts it to the property's type, and
 * each setter writes the new value back under the same name. When the user's configuration holds
 * no value, the text in DefaultSettingValueAttribute is converted to the property's type, so an
 * enum default must be a member name and a date default must parse. Changes stay in memory until
 * Save is called on the instance, which writes them to the user's configuration.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls.Properties {
    
    
    /// <summary>
    /// User settings of the main program: the data logger page's last time filter (mode, fixed
    /// period, moving window) and the display settings the modules read through
    /// IBaseApplicationSettingsService (local time, units and decimal places, export of binaries,
    /// refresh after save, trains, connection check timeout in seconds). MainModule registers
    /// Default as the program's IBaseApplicationSettingsService; the options dialog edits it.
    /// </summary>
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase, global::Siemens.MelveTra.GC.CommonUtilities.IBaseApplicationSettingsService {
        
        /// <summary>
        /// Created once per process and wrapped by Synchronized, so each indexer read or write on
        /// this shared instance is locked; a series of property sets is not done as one unit.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Every call returns the same instance, so each reader sees values set through it by any
        /// other caller.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The key string in each getter and setter must equal the property name, because the base
        /// class looks the setting up by that name; renaming only the property makes the lookup
        /// throw.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MovingWindow")]
        public global::Siemens.MelveTra.GC.PresentationLogic.UserControls.FilterMode DataloggerFilterMode {
            // This is an unboxing cast, so the stored object must be exactly this enum type; the
            // base class converts both stored and default text through the property's type.
            get {
                return ((global::Siemens.MelveTra.GC.PresentationLogic.UserControls.FilterMode)(this["DataloggerFilterMode"]));
            }
            set {
                this["DataloggerFilterMode"] = value;
            }
        }
        
        /// <summary>
        /// Start and end share the same default instant, so a fixed period read before either is
        /// set spans zero time.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01T00:00:00")]
        public global::System.DateTime DataloggerFilterStartTime {
            get {
                return ((global::System.DateTime)(this["DataloggerFilterStartTime"]));
            }
            set {
                this["DataloggerFilterStartTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01T00:00:00")]
        public global::System.DateTime DataloggerFilterEndTime {
            get {
                return ((global::System.DateTime)(this["DataloggerFilterEndTime"]));
            }
            set {
                this["DataloggerFilterEndTime"] = value;
            }
        }
        
        /// <summary>
        /// Together with DataloggerFilterWindowSpan below, the defaults give a moving window of
        /// span 1 in unit Day.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Day")]
        public global::Siemens.MelveTra.GC.PresentationLogic.UserControls.FilterMovingWindowBase DataloggerFilterWindowUnit {
            get {
                return ((global::Siemens.MelveTra.GC.PresentationLogic.UserControls.FilterMovingWindowBase)(this["DataloggerFilterWindowUnit"]));
            }
            set {
                this["DataloggerFilterWindowUnit"] = value;
            }
        }
        
        /// <summary>
        /// The setter accepts any int, including zero or a negative span; no range is checked here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int DataloggerFilterWindowSpan {
            get {
                return ((int)(this["DataloggerFilterWindowSpan"]));
            }
            set {
                this["DataloggerFilterWindowSpan"] = value;
            }
        }
        
        /// <summary>
        /// Enum defaults such as UseSettingsFromAnalyzer are parsed by member name, so renaming
        /// that member in LocalTimeMode makes the default fail to load.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("UseSettingsFromAnalyzer")]
        public global::Siemens.MelveTra.GC.CommonUtilities.LocalTimeMode LocalTimeMode {
            get {
                return ((global::Siemens.MelveTra.GC.CommonUtilities.LocalTimeMode)(this["LocalTimeMode"]));
            }
            set {
                this["LocalTimeMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Seconds")]
        public global::Siemens.MelveTra.GC.CommonUtilities.TimeUnits TimeUnit {
            get {
                return ((global::Siemens.MelveTra.GC.CommonUtilities.TimeUnits)(this["TimeUnit"]));
            }
            set {
                this["TimeUnit"] = value;
            }
        }
        
        /// <summary>
        /// Each unit setting is followed by its decimal-place count: the defaults are 2 for time, 1
        /// for temperature, 2 for pressure and 3 for voltage, while concentration has only a count,
        /// 4.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int TimeDisplayDecimalPlace {
            get {
                return ((int)(this["TimeDisplayDecimalPlace"]));
            }
            set {
                this["TimeDisplayDecimalPlace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Celsius")]
        public global::Siemens.MelveTra.GC.CommonUtilities.TemperatureUnits TemperatureUnit {
            get {
                return ((global::Siemens.MelveTra.GC.CommonUtilities.TemperatureUnits)(this["TemperatureUnit"]));
            }
            set {
                this["TemperatureUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int TemperatureDisplayDecimalPlace {
            get {
                return ((int)(this["TemperatureDisplayDecimalPlace"]));
            }
            set {
                this["TemperatureDisplayDecimalPlace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("eBar")]
        public global::Siemens.MelveTra.GC.CommonUtilities.PressureUnits PressureUnit {
            get {
                return ((global::Siemens.MelveTra.GC.CommonUtilities.PressureUnits)(this["PressureUnit"]));
            }
            set {
                this["PressureUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int PressureDisplayDecimalPlace {
            get {
                return ((int)(this["PressureDisplayDecimalPlace"]));
            }
            set {
                this["PressureDisplayDecimalPlace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("eMilliVolt")]
        public global::Siemens.MelveTra.GC.CommonUtilities.VoltageUnits VoltageUnit {
            get {
                return ((global::Siemens.MelveTra.GC.CommonUtilities.VoltageUnits)(this["VoltageUnit"]));
            }
            set {
                this["VoltageUnit"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places are plain ints with no bounds check in the setter, so a negative or very
        /// large count is stored as given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int VoltageDisplayDecimalPlace {
            get {
                return ((int)(this["VoltageDisplayDecimalPlace"]));
            }
            set {
                this["VoltageDisplayDecimalPlace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int ConcentrationDisplayDecimalPlace {
            get {
                return ((int)(this["ConcentrationDisplayDecimalPlace"]));
            }
            set {
                this["ConcentrationDisplayDecimalPlace"] = value;
            }
        }
        
        /// <summary>
        /// Both export switches default to False and are set independently of each other.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportAnalysisSourceBinaries {
            get {
                return ((bool)(this["ExportAnalysisSourceBinaries"]));
            }
            set {
                this["ExportAnalysisSourceBinaries"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportAnalysisResultBinaries {
            get {
                return ((bool)(this["ExportAnalysisResultBinaries"]));
            }
            set {
                this["ExportAnalysisResultBinaries"] = value;
            }
        }
        
        /// <summary>
        /// This is the only Boolean here that defaults to True.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoRefreshOnSave {
            get {
                return ((bool)(this["AutoRefreshOnSave"]));
            }
            set {
                this["AutoRefreshOnSave"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TrainFeatureVisible {
            get {
                return ((bool)(this["TrainFeatureVisible"]));
            }
            set {
                this["TrainFeatureVisible"] = value;
            }
        }
        
        /// <summary>
        /// The default is 10; a zero or negative value is not rejected here and is stored as given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int CheckConnectionTimeout {
            get {
                return ((int)(this["CheckConnectionTimeout"]));
            }
            set {
                this["CheckConnectionTimeout"] = value;
            }
        }
    }
}
