/*
 * Typed access to the shared user settings. Each property reads or writes the
 * ApplicationSettingsBase indexer under its own name and casts the stored object to its type. A
 * single synchronized default instance is created when the class is first used, so every caller
 * shares one set of values.
 */
namespace Siemens.MelveTra.GC.CommonUtilities.Properties {
    
    
    /// <summary>
    /// User settings of the common utilities, shared by all programs through
    /// SharedLocalFileSettingsProvider and written back with SaveEx.
    /// </summary>
    [global::System.Configuration.SettingsProvider(typeof(global::Siemens.MelveTra.GC.CommonUtilities.SharedLocalFileSettingsProvider))]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The default attribute applies only while no saved user value exists. A setter changes
        /// the value in memory only, and the change is kept only when the settings are saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"C:\MaxBasic\MaxBasic.exe")]
        public string ExternalApplicationMaxBasicEditorPath {
            get {
                // The indexer key must match the property name, because the base class looks the
                // setting up by that name and throws for an unknown one.
                return ((string)(this["ExternalApplicationMaxBasicEditorPath"]));
            }
            set {
                this["ExternalApplicationMaxBasicEditorPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"C:\Maxum EZChrom\CSMain.exe")]
        public string ExternalEzchromPath {
            get {
                return ((string)(this["ExternalEzchromPath"]));
            }
            set {
                this["ExternalEzchromPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string ExternalDbBrowserPath {
            get {
                return ((string)(this["ExternalDbBrowserPath"]));
            }
            set {
                this["ExternalDbBrowserPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string AnalyzerDependentPathSetting {
            get {
                return ((string)(this["AnalyzerDependentPathSetting"]));
            }
            set {
                this["AnalyzerDependentPathSetting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string LastAmdDirectory {
            get {
                return ((string)(this["LastAmdDirectory"]));
            }
            set {
                this["LastAmdDirectory"] = value;
            }
        }
        
        /// <summary>
        /// The stored object is cast to int, so the setting must stay declared as an int; it holds
        /// 1500 until the user changes it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"1500")]
        public int ProbeIpDelay {
            get {
                return ((int)(this["ProbeIpDelay"]));
            }
            set {
                this["ProbeIpDelay"] = value;
            }
        }
    }
}
