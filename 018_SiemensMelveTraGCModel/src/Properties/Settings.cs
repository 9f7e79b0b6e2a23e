namespace Siemens.MelveTra.GC.Model.Properties {
    
    
    /// <summary>
    /// Settings of the analyzer model: whether objects check their validation rules as they are
    /// fetched, and how often a polled analyzer's status is probed (a user setting, which the
    /// network window's settings dialog changes).
    /// </summary>
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ValidateOnFetch {
            get {
                return ((bool)(this["ValidateOnFetch"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:30")]
        public global::System.TimeSpan MonitorInterval {
            get {
                return ((global::System.TimeSpan)(this["MonitorInterval"]));
            }
            set {
                this["MonitorInterval"] = value;
            }
        }
    }
}
