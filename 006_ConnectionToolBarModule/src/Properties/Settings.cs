namespace ConnectionToolBarModule.Properties {
    
    
    /// <summary>
    /// Settings of the connection toolbar: the address last connected to, shown again at the next
    /// start. It starts on this machine.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost")]
        public string ConnectionToolbarCurrentIp {
            get {
                return ((string)(this["ConnectionToolbarCurrentIp"]));
            }
            set {
                this["ConnectionToolbarCurrentIp"] = value;
            }
        }
    }
}
