namespace Siemens.MelveTra.GC.Network.AnalyzerStatusInterface.Properties {
    
    
    /// <summary>
    /// Settings of the analyzer status monitor, read from the program's configuration file.
    /// Broadcast: whether each port listener also sends a discovery probe every 4 seconds.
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
        public bool Broadcast {
            get {
                return ((bool)(this["Broadcast"]));
            }
        }
    }
}
