namespace Siemens.MelveTra.GC.Network.DataLogger.ClientProxies.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        [global::System.Configuration.DefaultSettingValueAttribute("localhost")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DataLoggerServiceHost {
            get {
                return ((string)(this["DataLoggerServiceHost"]));
            }
            set {
                this["DataLoggerServiceHost"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("8003")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DataLoggerServicePort {
            get {
                return ((int)(this["DataLoggerServicePort"]));
            }
            set {
                this["DataLoggerServicePort"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Off")]
        public string DataLoggerMode {
            get {
                return ((string)(this["DataLoggerMode"]));
            }
            set {
                this["DataLoggerMode"] = value;
            }
        }
    }
}
