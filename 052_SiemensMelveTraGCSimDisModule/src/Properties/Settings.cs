/*
 * Keeps the SimDis page choices as user-scoped application settings. Each property reads and
 * writes the settings indexer under a key equal to its own name and casts the stored object back
 * to its type. If no value has been stored, the DefaultSettingValue string is converted to that
 * type. Changes stay in memory until Save is called on Default, which CalibrationPage does when
 * its handle is destroyed.
 */
namespace Siemens.MelveTra.GC.SimDisModule.Properties {
    
    /// <summary>
    /// The user's choices on the SimDis pages, kept per user (Save writes user.config): which D86
    /// correlation and result type are shown, whether all calibration and response correction
    /// columns, the relative molar response curve and the result chart are shown.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single instance, so the indexer reads and writes below can be
        /// called from more than one thread.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Every caller shares this one instance, so a value set on one page is seen by every other
        /// page at once.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// User scope is what makes the setter allowed. Application-scoped settings are read-only
        /// at run time.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CorrelationFactors_Ford")]
        public global::Siemens.MelveTra.GC.SimDisModule.D86CorrelationType D86CorrelationType {
            get {
                // The key string must match the property name exactly. A mismatch fails when the
                // indexer is read.
                return ((global::Siemens.MelveTra.GC.SimDisModule.D86CorrelationType)(this["D86CorrelationType"]));
            }
            set {
                // Setting through the indexer raises SettingChanging and PropertyChanged on the
                // settings object before the value is stored in memory.
                this["D86CorrelationType"] = value;
            }
        }
        
        /// <summary>
        /// The default string "False" converts to false, so the shorter column set is shown until
        /// the user picks all columns.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowAllCalibrationColumns {
            get {
                // CalibrationPage reads and writes this value to decide which columns the regular
                // calibration grid shows.
                return ((bool)(this["ShowAllCalibrationColumns"]));
            }
            set {
                this["ShowAllCalibrationColumns"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowAllResponseCorrectionColumns {
            get {
                return ((bool)(this["ShowAllResponseCorrectionColumns"]));
            }
            set {
                this["ShowAllResponseCorrectionColumns"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowRelativeMolarResponseCurve {
            get {
                return ((bool)(this["ShowRelativeMolarResponseCurve"]));
            }
            set {
                this["ShowRelativeMolarResponseCurve"] = value;
            }
        }
        
        /// <summary>
        /// This is the only bool here whose default is true, so the result chart is shown until the
        /// user turns it off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowResultChart {
            get {
                return ((bool)(this["ShowResultChart"]));
            }
            set {
                this["ShowResultChart"] = value;
            }
        }
        
        /// <summary>
        /// Enum defaults, here and above, are given as the member name and converted to the enum
        /// when the value is first read.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BoilingPoint")]
        public global::Common.SimDisResultType SimDisResultType {
            get {
                return ((global::Common.SimDisResultType)(this["SimDisResultType"]));
            }
            set {
                this["SimDisResultType"] = value;
            }
        }
    }
}
