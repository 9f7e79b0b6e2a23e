namespace Siemens.MelveTra.GC.PresentationLogic.Properties {
    
    
    /// <summary>
    /// Settings of the network window, read from the program's configuration file.
    /// ShowUpgradeBootloader: whether the Tools menu offers the upgrade through the bootloader.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowUpgradeBootloader {
            get {
                return ((bool)(this["ShowUpgradeBootloader"]));
            }
        }
    }
}
