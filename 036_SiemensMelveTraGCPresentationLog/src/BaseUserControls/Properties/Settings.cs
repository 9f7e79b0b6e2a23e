namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.Properties {
    
    
    /// <summary>
    /// User settings of the shell and its login dialog: window state and size, logo visibility,
    /// toolbar positions and the default login.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// A single shared instance for the whole program. Synchronized makes reads and writes of
        /// it thread-safe.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// User-scoped values are stored per user and only written back when Save is called. Until
        /// a user value exists, the default string is converted to the property type.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.WindowState WindowState {
            get {
                return ((global::System.Windows.WindowState)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }
        
        /// <summary>
        /// The default string gives X 0, Y 0, width 1024 and height 768.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0,0,1024,768")]
        public global::System.Windows.Rect WindowPos {
            get {
                return ((global::System.Windows.Rect)(this["WindowPos"]));
            }
            set {
                this["WindowPos"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowLogo {
            get {
                return ((bool)(this["ShowLogo"]));
            }
            set {
                this["ShowLogo"] = value;
            }
        }
        
        /// <summary>Entries "name:band:bandIndex", one per toolbar; null until the positions are first stored.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.ToolBarConfig ToolBarSettings {
            get {
                return ((global::Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.ToolBarConfig)(this["ToolBarSettings"]));
            }
            set {
                this["ToolBarSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultLogin {
            get {
                return ((string)(this["DefaultLogin"]));
            }
            set {
                this["DefaultLogin"] = value;
            }
        }
        
        /// <summary>
        /// Off by default, so the login dialog starts without a preset login unless the user has
        /// turned it on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseDefaultLogin {
            get {
                return ((bool)(this["UseDefaultLogin"]));
            }
            set {
                this["UseDefaultLogin"] = value;
            }
        }
    }
}
