/*
 * Holds an analyzer's LAN settings (IP address, mask, router, time server, DHCP flags, MAC
 * address) as a CSLA child business object that is read from and written to the device through an
 * accessor resolved for the analyzer's implementation. BuildNetworkSettings runs the data portal
 * fetch, which loads every value without running rules and stores the parent analyzer that all
 * later accessor and Modbus calls depend on. Each address is held twice, as an IPAddress and as
 * its string, and the setters keep each pair in step. Validation flags loopback and malformed
 * addresses, and modification state merges this object with the parent's system control settings.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using System.Linq;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using CS = global::Siemens.MelveTra.GC.CommonUtilities;
    using Csla;
    using System.Linq.Expressions;

    /// <summary>
    /// Serializable so the data portal can move the object; the interface implementation lets
    /// Child_Update hand the object itself to the accessor as its transfer object.
    /// </summary>
    [Serializable]
    public class GcNetworkSettings : GcBusinessBase<GcNetworkSettings>, IDtoGcNetworkSettings, IDisposable
    {
        #region fields

        #region Lan1IpAddress
        /// <summary>
        /// Each address has a typed field and a string field registered side by side; the string
        /// one keeps whatever text was entered, even when it cannot be parsed, while the typed one
        /// is null in that case.
        /// </summary>
        private static PropertyInfo<System.Net.IPAddress> lan1IpAddressProperty
            = RegisterProperty<System.Net.IPAddress>(c => c.Lan1IpAddress);
        private static PropertyInfo<String> lan1IpAddressProperty__
            = RegisterProperty<String>(c => c.Lan1IpAddress__);
        #endregion

        #region Lan1IpMask
        private static PropertyInfo<System.Net.IPAddress> lan1IpMaskProperty
            = RegisterProperty<System.Net.IPAddress>(c => c.Lan1IpMask);
        private static PropertyInfo<String> lan1IpMaskProperty__
            = RegisterProperty<String>(c => c.Lan1IpMask__);
        #endregion

        #region Lan1MacAddress
        /// <summary>
        /// Only loaded during the fetch; there is no setter, so the MAC address cannot be changed
        /// through this object.
        /// </summary>
        private static PropertyInfo<string> lan1MacAddressProperty = RegisterProperty<string>(c => c.Lan1MacAddress);
        #endregion

        #region RouterIpAddress
        private static PropertyInfo<System.Net.IPAddress> routerIpAddressProperty
            = RegisterProperty<System.Net.IPAddress>(c => c.RouterIpAddress);
        private static PropertyInfo<String> routerIpAddressProperty__
            = RegisterProperty<String>(c => c.RouterIpAddress__);
        #endregion

        #region UseDHCP
        static private PropertyInfo<bool> useDHCPProperty = RegisterProperty<bool>(c => c.UseDHCP);
        #endregion

        #region TimeServerIpAddress
        private static PropertyInfo<System.Net.IPAddress> timeServerIpAddressProperty
            = RegisterProperty<System.Net.IPAddress>(c => c.TimeServerIpAddress);
        private static PropertyInfo<String> timeServerIpAddressProperty__
            = RegisterProperty<String>(c => c.TimeServerIpAddress__);
        #endregion

        #region UseDHCPforTimeServer
        private static PropertyInfo<bool> UseDHCPforTimeServerProperty = RegisterProperty<bool>(c => c.UseDHCPforTimeServer);
        #endregion

        #region supportsModbusTcp
        /// <summary>
        /// Filled from the analyzer's capabilities rather than from the device data, and only
        /// settable privately.
        /// </summary>
        private static PropertyInfo<bool> supportsModbusTcpProperty = RegisterProperty<bool>(c => c.SupportsModbusTcp);
        #endregion

        #region enableModbusTcp
        private static PropertyInfo<bool> enableModbusTcpProperty = RegisterProperty<bool>(c => c.EnableModbusTcp);
        #endregion


        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region Public Methods

        #region Lan1IpAddress
        public System.Net.IPAddress Lan1IpAddress
        {
            // Returns the parsed form, which is null when the string form was empty or invalid.
            get { return GetProperty(lan1IpAddressProperty); }
            set
            {
                // Writes the backing fields directly rather than through the other property's
                // setter, so the two setters never call each other in a loop.
                SetProperty(lan1IpAddressProperty, value);
                // A null address clears the string form too, because of the null-conditional call.
                SetProperty(lan1IpAddressProperty__, value?.ToString());
            }
        }
        /// <summary>
        /// This is Machine Interface. Value here does not have to be an IP address.
        /// </summary>
        public String Lan1IpAddress__
        {
            get { return GetProperty(lan1IpAddressProperty__); }
            set
            {
                // The raw text is stored first so a bad entry stays visible and its string
                // validation rule can report it.
                SetProperty(lan1IpAddressProperty__, value);
                this.ConvertAndSetProperty(lan1IpAddressProperty, value);
            }
        }

        #endregion

        #region Lan1IpMask
        public System.Net.IPAddress Lan1IpMask
        {
            get { return GetProperty(lan1IpMaskProperty); }
            set
            {
                SetProperty(lan1IpMaskProperty, value);
                SetProperty(lan1IpMaskProperty__, value?.ToString());
            }
        }
        public String Lan1IpMask__
        {
            get { return GetProperty(lan1IpMaskProperty__); }
            set
            {
                SetProperty(lan1IpMaskProperty__, value);
                this.ConvertAndSetProperty(lan1IpMaskProperty, value);
            }
        }

        /// <summary>
        /// Shared by every string setter to derive the typed value; it never throws, and any text
        /// that fails the checks ends up as null.
        /// </summary>
        private void ConvertAndSetProperty(PropertyInfo<System.Net.IPAddress> property, String value)
        {
            // Null input clears the typed field without running the string checks.
            if (value == null)
            {
                SetProperty(property, value: null);
                return;
            }
            String description;
            Csla.Validation.RuleSeverity severity;
            // The description and severity are discarded here; the registered rule on the string
            // property recomputes them for display.
            Boolean isValid = IsValidIpString(value, out description, out severity);
            System.Net.IPAddress address;
            // An empty string passes IsValidIpString but fails TryParse, so it also falls through
            // and yields null.
            if (isValid && System.Net.IPAddress.TryParse(value, out address))
            {
                SetProperty(property, address);
                return;
            }
            SetProperty(property, value: null);
        }
        #endregion

        #region Lan1MacAddress
        public String Lan1MacAddress
        {
            get { return GetProperty(lan1MacAddressProperty); }
        }
        #endregion

        #region RouterIpAddress
        public System.Net.IPAddress RouterIpAddress
        {
            get { return GetProperty(routerIpAddressProperty); }
            set
            {
                // Assigning the typed value directly bypasses the string checks, so a loopback
                // address set here is caught only by IsValidIp.
                SetProperty(routerIpAddressProperty, value);
                SetProperty(routerIpAddressProperty__, value?.ToString());
            }
        }
        /// <summary>
        /// This is Machine Interface. Value here does not have to be an IP address.
        /// </summary>
        public String RouterIpAddress__
        {
            get { return GetProperty(routerIpAddressProperty__); }
            set
            {
                SetProperty(routerIpAddressProperty__, value);
                // Same conversion as the LAN address: invalid or empty text leaves the typed
                // router address null.
                this.ConvertAndSetProperty(routerIpAddressProperty, value);
            }
        }
        #endregion

        #region UseDHCP
        [GcTestProp("0.000", "9.000")]
        public bool UseDHCP
        {
            get { return GetProperty<bool>(useDHCPProperty); }
            set
            {
                SetProperty<bool>(useDHCPProperty, value);
            }
        }
        #endregion

        #region TimeServerIpAddress
        public System.Net.IPAddress TimeServerIpAddress
        {
            get { return GetProperty(timeServerIpAddressProperty); }
            set
            {
                SetProperty(timeServerIpAddressProperty, value);
                SetProperty(timeServerIpAddressProperty__, value?.ToString());
            }
        }
        /// <summary>
        /// This is Machine Interface. Value here does not have to be an IP address.
        /// </summary>
        public String TimeServerIpAddress__
        {
            get { return GetProperty(timeServerIpAddressProperty__); }
            set
            {
                SetProperty(timeServerIpAddressProperty__, value);
                // As with the other addresses, the typed time server value is null whenever this
                // text does not pass the checks.
                this.ConvertAndSetProperty(timeServerIpAddressProperty, value);
            }
        }
        #endregion

        #region UseDHCPforTimeServer
        [GcTestProp("0.000", "9.000")]
        public bool UseDHCPforTimeServer
        {
            get { return GetProperty<bool>(UseDHCPforTimeServerProperty); }
            set
            {
                SetProperty<bool>(UseDHCPforTimeServerProperty, value);
            }
        }
        #endregion

        #region SupportsModbusTcp
        public bool SupportsModbusTcp
        {
            get { return GetProperty<bool>(supportsModbusTcpProperty); }
            private set
            {
                SetProperty<bool>(supportsModbusTcpProperty, value);
            }
        }
        #endregion

        #region EnableModbusTcp
        [GcTestProp("5.100", "9.000")]
        public bool EnableModbusTcp
        {
            get 
            {
                // The value is read from the parent's system control settings each time, so it
                // needs ParentAnalyzer set by the fetch.
                return ( (IDtoGcSystemControlSettings)this.ParentAnalyzer.SystemSettings.SystemControlSettings ).EnableModbusTcp;
            }
            set
            {
                (( IDtoGcSystemControlSettings )this.ParentAnalyzer.SystemSettings.SystemControlSettings).EnableModbusTcp = value;
                // The change is stored in another object, so this raises the notification by hand
                // to make bindings re-read the merged modified state below.
                OnPropertyChanged( "IsObjectModified" );
            }
        }

        #endregion

        /// <summary>
        /// True if this object or the parent's system control settings are modified, so an edit to
        /// EnableModbusTcp counts as a change here.
        /// </summary>
        public override bool IsObjectModified
        {
            get
            {
                if ( base.IsObjectModified )
                {
                    return true;
                }
                return this.ParentAnalyzer.SystemSettings.SystemControlSettings.IsObjectModified;
            }
        }
        #endregion

        #region Systemailsettings Manipulations

        #region DataValidation

        #region AddDefaultRules
        protected override void AddAuthorizationRules()
        {
        }

        protected static void AddObjectAuthorizationRules()
        {
        }
        #endregion

        #endregion

        #endregion

        #region Rule Definitions

        /// <summary>
        /// Rule for the typed properties: it reads the current value by property name and only
        /// rejects loopback; a null value passes.
        /// </summary>
        static private Boolean IsValidIp(object target, Csla.Validation.RuleArgs e)
        {
            System.Net.IPAddress ipAddress = (System.Net.IPAddress)Csla.Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (ipAddress != null)
            {
                if (System.Net.IPAddress.IsLoopback(ipAddress))
                {
                    e.Description = String.Format("Localhost ({0}) is no valid IP Address in this context.", ipAddress.ToString());
                    e.Severity = Csla.Validation.RuleSeverity.Error;
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Checks for four dot-separated parts, each an integer from 0 to 255, then a successful
        /// parse, then no loopback; null or empty counts as valid and severity is always Error.
        /// </summary>
        static private Boolean IsValidIpString(String value, out String description, out Csla.Validation.RuleSeverity severity)
        {
            description = String.Empty;
            severity = Csla.Validation.RuleSeverity.Error;
            if ((value == null) || value == String.Empty)
            {
                return true;
            }
            String[] parts = value.Split('.');
            // "10.0.0" has three parts and "1.2.3.4.5" has five, so both fail here before any
            // number is parsed.
            if (parts.Length != 4)
            {
                description = String.Format("{0} is an invalid IP Address in this context.", value);
                return false;
            }
            Boolean[] isIntArray = new Boolean[4];
            int result;
            for (int i = 0; i < 4; i++)
            {
                isIntArray[i] = Int32.TryParse(parts[i], out result);
                if (isIntArray[i])
                {
                    isIntArray[i] = (result >= 0) && (result <= 255);
                }
            }
            if (isIntArray[0] && isIntArray[1] && isIntArray[2] && isIntArray[3])
            {
                // Starts from None so the loopback test has a defined value, though TryParse
                // overwrites it.
                System.Net.IPAddress address = System.Net.IPAddress.None;
                if ((value != null) && (!System.Net.IPAddress.TryParse(value, out address)))
                {
                    description = String.Format("{0} is no valid IPv4 Address in this context.", value);
                    return false;
                }
                if (System.Net.IPAddress.IsLoopback(address))
                {
                    description = String.Format("Localhost ({0}) is an invalid IP Address in this context.", value);
                    return false;
                }
            }
            else
            {
                description = String.Format("{0} is no valid IPv4 Address in this context.", value);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rule adapter for the string properties: it reads the current text by property name and
        /// copies the shared check's message and severity into the rule arguments.
        /// </summary>
        static private Boolean IsValidIpString(object target, Csla.Validation.RuleArgs e)
        {
            String value = (string)Csla.Utilities.CallByName(target, e.PropertyName, CallType.Get);
            String description;
            Csla.Validation.RuleSeverity severity;
            Boolean isValid = IsValidIpString(value, out description, out severity);

            e.Description = description;
            e.Severity = severity;
            return isValid;
        }

        #endregion

        #region Business Rules
        /// <summary>
        /// Typed properties get only the loopback rule, while string properties get the full format
        /// check, since raw text may hold values the typed form cannot.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule(IsValidIp, new Csla.Validation.RuleArgs(lan1IpAddressProperty));
            ValidationRules.AddRule(IsValidIp, new Csla.Validation.RuleArgs(lan1IpMaskProperty));
            ValidationRules.AddRule(IsValidIp, new Csla.Validation.RuleArgs(routerIpAddressProperty));
            ValidationRules.AddRule(IsValidIp, new Csla.Validation.RuleArgs(timeServerIpAddressProperty));
            ValidationRules.AddRule(IsValidIpString, new Csla.Validation.RuleArgs(lan1IpAddressProperty__));
            ValidationRules.AddRule(IsValidIpString, new Csla.Validation.RuleArgs(lan1IpMaskProperty__));
            ValidationRules.AddRule(IsValidIpString, new Csla.Validation.RuleArgs(routerIpAddressProperty__));
            ValidationRules.AddRule(IsValidIpString, new Csla.Validation.RuleArgs(timeServerIpAddressProperty__));
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Private constructor to prohibit instantiation.
        /// </summary>
        private GcNetworkSettings() 
        {
 
        }

        /// <summary>
        /// Fetches the given network informations from the Gas Chromatograph.
        /// </summary>
        /// <param name="analyzer"></param>
        internal static GcNetworkSettings BuildNetworkSettings(GcAnalyzer analyzer)
        {
            // The data portal creates the instance through the private constructor and then calls
            // DataPortal_Fetch with the analyzer.
            return Csla.DataPortal.Fetch<GcNetworkSettings>(analyzer);
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Populates the network settings fields with the values read from the Gc. 
        /// </summary>
        /// <param name="analyzer"></param>
        protected void DataPortal_Fetch(GcAnalyzer analyzer)
        {
            CS3Trace trace 
                = new CS3Trace(null); 
            // Must come before the accessor lookup below, which reads the implementation and
            // connection from the parent analyzer.
            this.ParentAnalyzer = analyzer;
            // Marking as a child means the object is saved as part of its parent, which leads to
            // Child_Update rather than a standalone save.
            this.MarkAsChild();
            IDtoGcNetworkSettingsAccessor accessor 
                = (IDtoGcNetworkSettingsAccessor)Lookup.CreateObject(typeof(IDtoGcNetworkSettingsAccessor), this.ParentAnalyzer.Implementation);
            accessor.SetConnection(this.ParentAnalyzer.GetConnection());
            // A new object is passed as the read parameter; the accessor is the only thing that
            // sees it.
            Object param = new Object();
            IDtoGcNetworkSettings dto
                = accessor.ReadObject(param);
            // LoadProperty sets values without running rules or marking the object changed, so a
            // fresh fetch starts unmodified; each typed value is paired with its string form.
            LoadProperty(lan1IpAddressProperty, dto.Lan1IpAddress);
            LoadProperty(lan1IpAddressProperty__, dto.Lan1IpAddress?.ToString());
            LoadProperty(lan1IpMaskProperty, dto.Lan1IpMask);
            LoadProperty(lan1IpMaskProperty__, dto.Lan1IpMask?.ToString());
            LoadProperty(lan1MacAddressProperty, dto.Lan1MacAddress);
            LoadProperty(useDHCPProperty, dto.UseDHCP);
            // A DHCP-enabled device is still loaded as reported; the only extra step is a trace
            // warning.
            if (dto.UseDHCP)
            {
                trace.Warn(Unexpected_UseDHCP => dto.UseDHCP);
            }
            LoadProperty(routerIpAddressProperty, dto.RouterIpAddress);
            LoadProperty(routerIpAddressProperty__, dto.RouterIpAddress?.ToString());
            LoadProperty(timeServerIpAddressProperty, dto.TimeServerIpAddress);
            LoadProperty(timeServerIpAddressProperty__, dto.TimeServerIpAddress?.ToString());
            LoadProperty(UseDHCPforTimeServerProperty, dto.UseDHCPforTimeServer);
            if (dto.UseDHCPforTimeServer)
            {
                trace.Warn(Unexpected_UseDHCPforTimeServer => dto.UseDHCPforTimeServer);
            }

            // Taken from the parent's capabilities, not from the device read above.
            LoadProperty(supportsModbusTcpProperty, this.ParentAnalyzer.Capabilities.Capabilities.SupportsModbusTcp);
        }

        /// <summary>
        /// Self insert/update/delete handling for the class.
        /// </summary>
        protected void Child_Update()
        {
            // Resolves a fresh accessor and connection on each save, using the parent analyzer set
            // during the fetch.
            IDtoGcNetworkSettingsAccessor accessor
                = (IDtoGcNetworkSettingsAccessor)Lookup.CreateObject(typeof(IDtoGcNetworkSettingsAccessor), this.ParentAnalyzer.Implementation);
            accessor.SetConnection(this.ParentAnalyzer.GetConnection());
            // Sends this object as the data to write, so the device receives the current typed and
            // string values as they stand.
            accessor.UpdateObject(this);
        }
        #endregion 
    }
}
