namespace Siemens.MelveTra.GC.Upgrade.Properties {
    
    
    /// <summary>
    /// User settings of the upgrade procedures. ActiveFtpMode: whether FTP transfers to the
    /// analyzer use active mode (false: passive); kept across sessions.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ActiveFtpMode {
            get {
                return ((bool)(this["ActiveFtpMode"]));
            }
            set {
                this["ActiveFtpMode"] = value;
            }
        }
    }
}
