using System;
using Siemens.MelveTra.GC.DataAccess.Maxum;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region Class DaoGcSysSneDoPrimaryKey
    /// <summary>
    /// This is a primary key selection criteria object for the DaoGcSystemControl class.
    ///
    /// Gas Chromatograph!SYSTEM!gc_sys_sne_do
    /// </summary>
    internal class DaoGcSysSneDoPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Set the value of the Hrdwr_id property in the DaoGcSysSneDoPrimaryKey.
        /// 
        /// Length Constraints: MaxLength is 16.
        /// MinLength is 16.
        /// </summary>
        public string Hrdwr_id
        {
            // Each setter passes its column name and value to AddProperty, so every property set
            // adds one selection criterion and a property never set adds none. There are no
            // getters, so criteria cannot be read back from this object. The 16-character length
            // is not checked here; any string is handed on as given.
            set { AddProperty("Hrdwr_id", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Adhref property in the DaoGcSysSneDoPrimaryKey.
        /// </summary>
        public Nullable<int> Adhref
        {
            // A null is handed to AddProperty as it is, so what a null criterion selects is
            // decided there, not here.
            set { AddProperty("Adhref", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Status property in the DaoGcSysSneDoPrimaryKey.
        /// 
        /// Gas Chromatograph/SYSTEM/gc_sys_sne_do column map:
        /// 
        /// 0 == OFF
        /// 1 == ON
        /// 2 == JAM
        /// 3 == ERROR
        /// 4 == WARMUP
        /// 5 == CURRENT
        /// </summary>
        public Nullable<int> Status
        {
            // Status is passed as a raw int, so codes outside 0 to 5 are not rejected here.
            set { AddProperty("Status", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Exclusive property in the DaoGcSysSneDoPrimaryKey.
        /// 
        /// Gas Chromatograph/SYSTEM/gc_sys_sne_do column map:
        /// 
        /// Exclusive segment means COZIR DO card will behave exclusively with resepct to DI card.
        /// This mode is true for Maxum 1.2 DO card / 4.1+ COZIR DO card.
        /// This mode is false for Maxum 1.1 DO card.
        /// </summary>
        public Nullable<bool> Exclusive
        {
            set { AddProperty("Exclusive", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Type property in the DaoGcSysSneDoPrimaryKey.
        /// 
        /// Gas Chromatograph/SYSTEM/gc_sys_sne_do column map:
        /// 
        /// 0 == NONE
        /// 1 == UNUSED
        /// 2 == RELAY
        /// 3 == DIGITAL_OUTPUT
        /// 4 == ISOLATED_OUTPUT
        /// 5 == JOB_STATUS_RELAY
        /// 6 == JOB_STATUS_DO
        /// 7 == CARRIER_FAILURE_RELAY
        /// 8 == CARRIER_FAILURE_DO
        /// 9 == MCU_FAILURE_RELAY
        /// 10 == MCU_FAILURE_DO
        /// 11 == HEARTBEAT_RELAY
        /// 12 == HEARTBEAT_DO
        /// 13 == JOB_EVENT_RELAY
        /// 14 == JOB_EVENT_DO
        /// 15 == CALIBRATION_EVENT_RELAY
        /// 16 == CALIBRATION_EVENT_DO
        /// 17 == CAL_FAIL_EVENT_RELAY
        /// 18 == CAL_FAIL_EVENT_DO
        /// 19 == CAL_ERROR_EVENT_RELAY
        /// 20 == CAL_ERROR_EVENT_DO
        /// 21 == AAI_ERROR_EVENT_RELAY
        /// 22 == AAI_ERROR_EVENT_DO
        /// 23 == CALIBRATION_ACTIVE_RELAY
        /// 24 == CALIBRATION_ACTIVE_DO
        /// 25 == MOR_RELAY
        /// 26 == MOR_DO
        /// 27 == TCD_ZERO_OPTION_RELAY
        /// 28 == TCD_ZERO_OPTION_DO
        /// 29 == EXTERNAL_CONTROL_RELAY
        /// 30 == EXTERNAL_CONTROL_DO
        /// 31 == SNE_ADC_CLK_ACTIVE_RELAY
        /// 32 == SNE_ADC_CLK_ACTIVE_DO
        /// 33 == STREAM_ARMED_RELAY
        /// 34 == STREAM_ARMED_DO
        /// </summary>
        public Nullable<int> Type
        {
            // From 5 up, the codes come in pairs: the odd one is the relay form and the next even
            // one the DO form. For example, 11 and 12 are both heartbeat, and 33 and 34 are both
            // stream armed. Values outside 0 to 34 are not rejected here.
            set { AddProperty("Type", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Chanformat property in the DaoGcSysSneDoPrimaryKey.
        /// 
        /// Gas Chromatograph/SYSTEM/gc_sys_sne_do column map:
        /// 
        /// 1 == SNE_FORMAT_ISOLATED_OUTPUT
        /// 3 == SNE_FORMAT_DIGITAL_OUTPUT
        /// 11 == SNE_FORMAT_RELAY
        /// 13 == SNE_FORMAT_ONBOARD_RELAY
        /// 12 == SNE_FORMAT_MAXUM1_3_RELAY
        /// </summary>
        public Nullable<int> Chanformat
        {
            // These codes are not consecutive (1, 3, 11, 12, 13), so they cannot be treated as a
            // dense range starting at 0 or 1.
            set { AddProperty("Chanformat", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Timestamp property in the DaoGcSysSneDoPrimaryKey.
        /// </summary>
        public Nullable<DateTime> Timestamp
        {
            set { AddProperty("Timestamp", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Value property in the DaoGcSysSneDoPrimaryKey.
        /// </summary>
        public Nullable<bool> Value
        {
            set { AddProperty("Value", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Pulse_duration property in the DaoGcSysSneDoPrimaryKey.
        /// 
        /// Length Constraints: MaxValue is 60000
        /// MinValue is 0
        /// </summary>
        public Nullable<int> Pulse_duration
        {
            // The 0 to 60000 range is not enforced here; any int, including a negative one, is
            // passed on as given.
            set { AddProperty("Pulse_duration", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Pulse_polarity_neg property in the DaoGcSysSneDoPrimaryKey.
        /// 
        /// Gas Chromatograph/SYSTEM/gc_sys_sne_do column map:
        /// 
        /// Polarity of a pulse active to inactive. Negative when value &gt; 0.
        /// </summary>
        public Nullable<int> Pulse_polarity_neg
        {
            // This is an int, not a bool. Any value greater than 0 means negative polarity, so 1
            // and 5 select the same thing, and 0 or below does not.
            set { AddProperty("Pulse_polarity_neg", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Dotimerref property in the DaoGcSysSneDoPrimaryKey.
        /// 
        /// Length Constraints: MaxValue is 2147483647
        /// </summary>
        public Nullable<int> Dotimerref
        {
            // The stated maximum is int.MaxValue, so every non-null int already meets it. No lower
            // bound is given.
            set { AddProperty("Dotimerref", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Scanrate property in the DaoGcSysSneDoPrimaryKey.
        /// 
        /// Gas Chromatograph/SYSTEM/gc_sys_sne_do column map:
        /// 
        /// 24-hour military time (hhmmss).
        /// </summary>
        public Nullable<int> Scanrate
        {
            // The time is packed as hhmmss in one int. For example, 13:05:30 becomes 130530 and
            // 00:00:07 becomes 7, so leading zeros are not kept.
            set { AddProperty("Scanrate", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Module_id property in the DaoGcSysSneDoPrimaryKey.
        /// 
        /// Length Constraints: MaxLength is 16.
        /// MinLength is 16.
        /// </summary>
        public string Module_id
        {
            // Same 16-character rule as Hrdwr_id, and likewise not checked here.
            set { AddProperty("Module_id", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Channel property in the DaoGcSysSneDoPrimaryKey.
        /// </summary>
        public Nullable<int> Channel
        {
            set { AddProperty("Channel", value); }
        }

        // end of property
        /// <summary>
        /// Set the value of the Pic_id property in the DaoGcSysSneDoPrimaryKey.
        /// </summary>
        public Nullable<int> Pic_id
        {
            set { AddProperty("Pic_id", value); }
        }

        // end of property
    }
    #endregion
}
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region Class DaoGcSystemControl
    /// <summary>
    /// This is a Dao object for the gc_sys_control table.
    /// This table has 48 columns.
    ///
    /// Gas Chromatograph!SYSTEM!gc_sys_control
    /// </summary>
    internal class DaoGcSystemControl : DaoGcBase
    {
        /// <summary>
        /// These fields are assigned only through the properties below. Writing one directly would
        /// skip AddUsedField, and that column would not be marked as set.
        /// </summary>
        private int _id;
        private Nullable<int> _interval = null;
        private Nullable<int> _ticktime = null;
        private Nullable<int> _counter = null;
        private Nullable<bool> _active = null;
        private Nullable<bool> _continuous = null;
        private string _version;
        private string _revision;
        private Nullable<DateTime> _boot_date = null;
        private Nullable<DateTime> _down_date = null;
        private Nullable<int> _boot_count = null;
        private Nullable<int> _status_type = null;
        private Nullable<int> _errors = null;
        private Nullable<int> _warnings = null;
        private Nullable<int> _notes = null;
        private Nullable<bool> _db_ready = null;
        private Nullable<bool> _mask_dm = null;
        private Nullable<bool> _dm_ready = null;
        private Nullable<bool> _db_needs_save = null;
        private Nullable<DateTime> _db_last_save = null;
        private Nullable<DateTime> _db_save_int = null;
        private Nullable<bool> _external_control = null;
        private string _in_message;
        private Nullable<int> _loop = null;
        private Nullable<int> _unit = null;
        private string _name;
        private Nullable<int> _lid = null;
        private Nullable<int> _language_cc = null;
        private Nullable<int> _adh_application = null;
        private Nullable<int> _anlzref = null;
        private Nullable<int> _device_type = null;
        private string _sne_file_ip;
        private string _sne_app_file;
        private string _sne_os_file;
        private Nullable<int> _sne_simulation = null;
        private string _modbus_setting;
        private string _serial_number;
        private string _dm_version;
        private string _language_version;
        private Nullable<bool> _opcflag = null;
        private Nullable<int> _adh_trtformat = null;
        private Nullable<int> _system_status = null;
        private string _system_status_msg;
        private string _fault_do;
        private string _warning_do;
        private string _db_load_file;
        private Nullable<int> _startup_delay = null;
        private Nullable<int> _ezchrom_binver = null;
        /// <summary>
        /// Gets or sets the value of the Id column.
        /// 
        /// This is the primary key column.
        /// </summary>
        public int Id
        {
            get { return _id; }
            // The column name passed here is lower case and must match the gc_sys_control column
            // exactly. It does not follow the property's casing, so renaming the property leaves
            // it unchanged, while changing the string breaks the link to the column. Id is a plain
            // int, so before it is set it reads 0, which looks the same as a real key of 0.
            set { _id = value; AddUsedField("id"); }
        }

        /// <summary>
        /// Gets or sets the value of the Interval column.
        /// </summary>
        public Nullable<int> Interval
        {
            get { return _interval; }
            // Assigning null, or the same value again, still records the column as used. Only the
            // getter leaves the used set untouched. Unset fields start as null, so an untouched
            // column reads as null rather than as a stored value.
            set { _interval = value; AddUsedField("interval"); }
        }

        /// <summary>
        /// Gets or sets the value of the Ticktime column.
        /// </summary>
        public Nullable<int> Ticktime
        {
            get { return _ticktime; }
            set { _ticktime = value; AddUsedField("ticktime"); }
        }

        /// <summary>
        /// Gets or sets the value of the Counter column.
        /// </summary>
        public Nullable<int> Counter
        {
            get { return _counter; }
            set { _counter = value; AddUsedField("counter"); }
        }

        /// <summary>
        /// Gets or sets the value of the Active column.
        /// </summary>
        public Nullable<bool> Active
        {
            get { return _active; }
            set { _active = value; AddUsedField("active"); }
        }

        /// <summary>
        /// Gets or sets the value of the Continuous column.
        /// </summary>
        public Nullable<bool> Continuous
        {
            get { return _continuous; }
            set { _continuous = value; AddUsedField("continuous"); }
        }

        /// <summary>
        /// Gets or sets the value of the Version column.
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; AddUsedField("version"); }
        }

        /// <summary>
        /// Gets or sets the value of the Revision column.
        /// </summary>
        public string Revision
        {
            get { return _revision; }
            set { _revision = value; AddUsedField("revision"); }
        }

        /// <summary>
        /// Gets or sets the value of the Boot_date column.
        /// </summary>
        public Nullable<DateTime> Boot_date
        {
            get { return _boot_date; }
            set { _boot_date = value; AddUsedField("boot_date"); }
        }

        /// <summary>
        /// Gets or sets the value of the Down_date column.
        /// </summary>
        public Nullable<DateTime> Down_date
        {
            get { return _down_date; }
            set { _down_date = value; AddUsedField("down_date"); }
        }

        /// <summary>
        /// Gets or sets the value of the Boot_count column.
        /// </summary>
        public Nullable<int> Boot_count
        {
            get { return _boot_count; }
            set { _boot_count = value; AddUsedField("boot_count"); }
        }

        /// <summary>
        /// Gets or sets the value of the Status_type column.
        /// </summary>
        public Nullable<int> Status_type
        {
            get { return _status_type; }
            set { _status_type = value; AddUsedField("status_type"); }
        }

        /// <summary>
        /// Gets or sets the value of the Errors column.
        /// </summary>
        public Nullable<int> Errors
        {
            get { return _errors; }
            set { _errors = value; AddUsedField("errors"); }
        }

        /// <summary>
        /// Gets or sets the value of the Warnings column.
        /// </summary>
        public Nullable<int> Warnings
        {
            get { return _warnings; }
            set { _warnings = value; AddUsedField("warnings"); }
        }

        /// <summary>
        /// Gets or sets the value of the Notes column.
        /// </summary>
        public Nullable<int> Notes
        {
            get { return _notes; }
            set { _notes = value; AddUsedField("notes"); }
        }

        /// <summary>
        /// Gets or sets the value of the Db_ready column.
        /// </summary>
        public Nullable<bool> Db_ready
        {
            get { return _db_ready; }
            set { _db_ready = value; AddUsedField("db_ready"); }
        }

        /// <summary>
        /// Gets or sets the value of the Mask_dm column.
        /// </summary>
        public Nullable<bool> Mask_dm
        {
            get { return _mask_dm; }
            set { _mask_dm = value; AddUsedField("mask_dm"); }
        }

        /// <summary>
        /// Gets or sets the value of the Dm_ready column.
        /// </summary>
        public Nullable<bool> Dm_ready
        {
            get { return _dm_ready; }
            set { _dm_ready = value; AddUsedField("dm_ready"); }
        }

        /// <summary>
        /// Gets or sets the value of the Db_needs_save column.
        /// </summary>
        public Nullable<bool> Db_needs_save
        {
            get { return _db_needs_save; }
            set { _db_needs_save = value; AddUsedField("db_needs_save"); }
        }

        /// <summary>
        /// Gets or sets the value of the Db_last_save column.
        /// </summary>
        public Nullable<DateTime> Db_last_save
        {
            get { return _db_last_save; }
            set { _db_last_save = value; AddUsedField("db_last_save"); }
        }

        /// <summary>
        /// Gets or sets the value of the Db_save_int column.
        /// </summary>
        public Nullable<DateTime> Db_save_int
        {
            get { return _db_save_int; }
            set { _db_save_int = value; AddUsedField("db_save_int"); }
        }

        /// <summary>
        /// Gets or sets the value of the External_control column.
        /// </summary>
        public Nullable<bool> External_control
        {
            get { return _external_control; }
            set { _external_control = value; AddUsedField("external_control"); }
        }

        /// <summary>
        /// Gets or sets the value of the In_message column.
        /// </summary>
        public string In_message
        {
            get { return _in_message; }
            set { _in_message = value; AddUsedField("in_message"); }
        }

        /// <summary>
        /// Gets or sets the value of the Loop column.
        /// </summary>
        public Nullable<int> Loop
        {
            get { return _loop; }
            set { _loop = value; AddUsedField("loop"); }
        }

        /// <summary>
        /// Gets or sets the value of the Unit column.
        /// </summary>
        public Nullable<int> Unit
        {
            get { return _unit; }
            set { _unit = value; AddUsedField("unit"); }
        }

        /// <summary>
        /// Gets or sets the value of the Name column.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; AddUsedField("name"); }
        }

        /// <summary>
        /// Gets or sets the value of the Lid column.
        /// </summary>
        public Nullable<int> Lid
        {
            get { return _lid; }
            set { _lid = value; AddUsedField("lid"); }
        }

        /// <summary>
        /// Gets or sets the value of the Language_cc column.
        /// </summary>
        public Nullable<int> Language_cc
        {
            get { return _language_cc; }
            set { _language_cc = value; AddUsedField("language_cc"); }
        }

        /// <summary>
        /// Gets or sets the value of the Adh_application column.
        /// </summary>
        public Nullable<int> Adh_application
        {
            get { return _adh_application; }
            set { _adh_application = value; AddUsedField("adh_application"); }
        }

        /// <summary>
        /// Gets or sets the value of the Anlzref column.
        /// </summary>
        public Nullable<int> Anlzref
        {
            get { return _anlzref; }
            set { _anlzref = value; AddUsedField("anlzref"); }
        }

        /// <summary>
        /// Gets or sets the value of the Device_type column.
        /// </summary>
        public Nullable<int> Device_type
        {
            get { return _device_type; }
            set { _device_type = value; AddUsedField("device_type"); }
        }

        /// <summary>
        /// Gets or sets the value of the Sne_file_ip column.
        /// </summary>
        public string Sne_file_ip
        {
            get { return _sne_file_ip; }
            set { _sne_file_ip = value; AddUsedField("sne_file_ip"); }
        }

        /// <summary>
        /// Gets or sets the value of the Sne_app_file column.
        /// </summary>
        public string Sne_app_file
        {
            get { return _sne_app_file; }
            set { _sne_app_file = value; AddUsedField("sne_app_file"); }
        }

        /// <summary>
        /// Gets or sets the value of the Sne_os_file column.
        /// </summary>
        public string Sne_os_file
        {
            get { return _sne_os_file; }
            set { _sne_os_file = value; AddUsedField("sne_os_file"); }
        }

        /// <summary>
        /// Gets or sets the value of the Sne_simulation column.
        /// </summary>
        public Nullable<int> Sne_simulation
        {
            get { return _sne_simulation; }
            set { _sne_simulation = value; AddUsedField("sne_simulation"); }
        }

        /// <summary>
        /// Gets or sets the value of the Modbus_setting column.
        /// </summary>
        public string Modbus_setting
        {
            get { return _modbus_setting; }
            set { _modbus_setting = value; AddUsedField("modbus_setting"); }
        }

        /// <summary>
        /// Gets or sets the value of the Serial_number column.
        /// </summary>
        public string Serial_number
        {
            get { return _serial_number; }
            set { _serial_number = value; AddUsedField("serial_number"); }
        }

        /// <summary>
        /// Gets or sets the value of the Dm_version column.
        /// </summary>
        public string Dm_version
        {
            get { return _dm_version; }
            set { _dm_version = value; AddUsedField("dm_version"); }
        }

        /// <summary>
        /// Gets or sets the value of the Language_version column.
        /// </summary>
        public string Language_version
        {
            get { return _language_version; }
            set { _language_version = value; AddUsedField("language_version"); }
        }

        /// <summary>
        /// Gets or sets the value of the Opcflag column.
        /// </summary>
        public Nullable<bool> Opcflag
        {
            get { return _opcflag; }
            set { _opcflag = value; AddUsedField("opcflag"); }
        }

        /// <summary>
        /// Gets or sets the value of the Adh_trtformat column.
        /// </summary>
        public Nullable<int> Adh_trtformat
        {
            get { return _adh_trtformat; }
            set { _adh_trtformat = value; AddUsedField("adh_trtformat"); }
        }

        /// <summary>
        /// Gets or sets the value of the System_status column.
        /// </summary>
        public Nullable<int> System_status
        {
            get { return _system_status; }
            set { _system_status = value; AddUsedField("system_status"); }
        }

        /// <summary>
        /// Gets or sets the value of the System_status_msg column.
        /// </summary>
        public string System_status_msg
        {
            get { return _system_status_msg; }
            set { _system_status_msg = value; AddUsedField("system_status_msg"); }
        }

        /// <summary>
        /// Gets or sets the value of the Fault_do column.
        /// </summary>
        public string Fault_do
        {
            get { return _fault_do; }
            set { _fault_do = value; AddUsedField("fault_do"); }
        }

        /// <summary>
        /// Gets or sets the value of the Warning_do column.
        /// </summary>
        public string Warning_do
        {
            get { return _warning_do; }
            set { _warning_do = value; AddUsedField("warning_do"); }
        }

        /// <summary>
        /// Gets or sets the value of the Db_load_file column.
        /// </summary>
        public string Db_load_file
        {
            get { return _db_load_file; }
            set { _db_load_file = value; AddUsedField("db_load_file"); }
        }

        /// <summary>
        /// Gets or sets the value of the Startup_delay column.
        /// </summary>
        public Nullable<int> Startup_delay
        {
            get { return _startup_delay; }
            set { _startup_delay = value; AddUsedField("startup_delay"); }
        }

        /// <summary>
        /// Gets or sets the value of the Ezchrom_binver column.
        /// </summary>
        public Nullable<int> Ezchrom_binver
        {
            get { return _ezchrom_binver; }
            set { _ezchrom_binver = value; AddUsedField("ezchrom_binver"); }
        }

        /// <summary>
        /// Get a string representation of this object.
        /// </summary>
        /// <returns>Object's values as a string.</returns>
        public override string ToString()
        {
            // Only the id is reported, so two objects with the same id print alike whatever their
            // other columns hold.
            return "DaoGcSystemControl: id=" + _id.ToString() + ", ";
        }
    }
    #endregion
}
