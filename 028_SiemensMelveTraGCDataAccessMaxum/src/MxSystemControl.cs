/*
 * Maps the analyzer's system_control table to a business object with one typed property per
 * column. The static constructor builds FieldNames, the comma-separated column list, and
 * Property2FieldMap, which pairs property names with column names. Every column property reads
 * with Field<T> and writes with SetField using the same literal column name, so the getter, the
 * setter, FieldNames and the map all have to agree when a column is added or renamed.
 * VersionNumber and AnalyzerDeviceType are derived from the version and device_type columns rather
 * than stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess;
using Brimetia.PolyProvider;
using System.Reactive.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    //
    //===================================================================
    // MxSystemControl
    //===================================================================
    //
    /// <summary>
    /// class MxSystemControl -- business object for the system_control table
    /// </summary>
    //
    //===================================================================
    //
    public class MxSystemControl : BOBase<MxSystemControl>
    {
        /// <summary>
        /// This field is public and not readonly, so any code can reassign it; the static
        /// constructor leaves it unchanged.
        /// </summary>
        public static string TableName = "system_control";
        /// <summary>
        /// Holds the trimmed, comma-separated column list that the static constructor produces.
        /// </summary>
        public static string FieldNames;

        /// <summary>
        /// C# runs this once, before the first static member access or the first instance is
        /// created, so FieldNames and Property2FieldMap are ready before any MxSystemControl is
        /// used.
        /// </summary>
        static MxSystemControl()
        {
            // The verbatim string spans several lines, so each piece after a line break starts
            // with a newline and indentation. Trim removes that, turning a piece such as the
            // indented "status_type" into "status_type", and the trimmed names are then passed to
            // StrJoin with a comma.
            FieldNames =
            @"id,interval,ticktime,active,continuous,version,revision,boot_date,boot_count,
            status_type,errors,warnings,notes,db_ready,mask_dm,dm_ready,db_needs_save,db_last_save,db_save_int,external_control,
            in_message,loop,unit,name,lid,language_cc,adh_application,anlzref,application_key,device_type,debug_option,
            sne_file_ip,sne_app_file,sne_os_file,sne_simulation,modbus_setting,serial_number,dm_version,language_version,opcflag,
            adh_trtformat,system_status,system_status_msg,fault_do,warning_do,db_load_file,startup_delay,ezchrom_binver".Split(new[] { ',' })
            .Select(x => x.Trim()).StrJoin(",");

            // Keys are property names and values are column names. For each property declared
            // below, the value is the same column name that its getter and setter use, and
            // assigning a new dictionary replaces whatever Property2FieldMap held before.
            Property2FieldMap = new Dictionary<string, string>()
            {
                {"Id", "id"},
                {"Interval", "interval"},
                {"Ticktime", "ticktime"},
                {"Counter", "counter"},
                {"Active", "active"},
                {"Continuous", "continuous"},
                {"Version", "version"},
                {"Revision", "revision"},
                {"BootDate", "boot_date"},
                {"DownDate", "down_date"},
                {"BootCount", "boot_count"},
                {"StatusType", "status_type"},
                {"Errors", "errors"},
                {"Warnings", "warnings"},
                {"Notes", "notes"},
                {"DbReady", "db_ready"},
                {"MaskDm", "mask_dm"},
                {"DmReady", "dm_ready"},
                {"DbNeedsSave", "db_needs_save"},
                {"DbLastSave", "db_last_save"},
                {"DbSaveInt", "db_save_int"},
                {"ExternalControl", "external_control"},
                {"InMessage", "in_message"},
                {"Loop", "loop"},
                {"Unit", "unit"},
                {"Name", "name"},
                {"LID", "lid"},
                {"LanguageCc", "language_cc"},
                {"AdhApplication", "adh_application"},
                {"Anlzref", "anlzref"},
                {"ApplicationKey", "application_key"},
                {"DeviceType", "device_type"},
                {"DebugOption", "debug_option"},
                {"SneFileIp", "sne_file_ip"},
                {"SneAppFile", "sne_app_file"},
                {"SneOsFile", "sne_os_file"},
                {"SneSimulation", "sne_simulation"},
                {"ModbusSetting", "modbus_setting"},
                {"SerialNumber", "serial_number"},
                {"DmVersion", "dm_version"},
                {"LanguageVersion", "language_version"},
                {"Opcflag", "opcflag"},
                {"AdhTrtformat", "adh_trtformat"},
                {"SystemStatus", "system_status"},
                {"SystemStatusMsg", "system_status_msg"},
                {"FaultDo", "fault_do"},
                {"WarningDo", "warning_do"},
                {"DbLoadFile", "db_load_file"},
                {"StartupDelay", "startup_delay"},
                {"EzchromBinver", "ezchrom_binver"},
            };
 
        }
        /// <summary>
        /// Unlike the other value columns, id is read and written as a plain int rather than
        /// Int32?, so this property cannot carry null.
        /// </summary>
        public int Id
        {
            get { return Field<int>("id"); }
            set { SetField("id", value); }
        }

        /// <summary>
        /// Declared Int32?, so null can be read and written here, unlike Id; most numeric columns
        /// below follow the same pattern.
        /// </summary>
        public Int32? Interval
        {
            get { return Field<Int32?>("interval"); }
            set { SetField("interval", value); }
        }

        public Int32? Ticktime
        {
            get { return Field<Int32?>("ticktime"); }
            set { SetField("ticktime", value); }
        }

        /// <summary>
        /// Flag columns are typed Boolean?, so null is a third possible value besides true and
        /// false.
        /// </summary>
        public Boolean? Active
        {
            get { return Field<Boolean?>("active"); }
            set { SetField("active", value); }
        }

        public Boolean? Continuous
        {
            get { return Field<Boolean?>("continuous"); }
            set { SetField("continuous", value); }
        }

        /// <summary>
        /// Stored as text; VersionNumber below is the numeric reading of this value.
        /// </summary>
        public String Version
        {
            get { return Field<String>("version"); }
            set { SetField("version", value); }
        }

        /// <summary>
        /// Parses the version text with the invariant culture, so "2.5" gives 2.5 on every machine
        /// whatever its decimal separator. A null Version throws ArgumentNullException, and text
        /// that is not a number throws FormatException. There is no setter, so the number changes
        /// only through Version.
        /// </summary>
        public Double VersionNumber
        {
            get { return Double.Parse(Version, CultureInfo.InvariantCulture); }
        }

        public String Revision
        {
            get { return Field<String>("revision"); }
            set { SetField("revision", value); }
        }

        /// <summary>
        /// DateTime? columns such as boot_date, db_last_save and db_save_int accept null as well as
        /// a date.
        /// </summary>
        public DateTime? BootDate
        {
            get { return Field<DateTime?>("boot_date"); }
            set { SetField("boot_date", value); }
        }

        public Int32? BootCount
        {
            get { return Field<Int32?>("boot_count"); }
            set { SetField("boot_count", value); }
        }

        public Int32? StatusType
        {
            get { return Field<Int32?>("status_type"); }
            set { SetField("status_type", value); }
        }

        public Int32? Errors
        {
            get { return Field<Int32?>("errors"); }
            set { SetField("errors", value); }
        }

        public Int32? Warnings
        {
            get { return Field<Int32?>("warnings"); }
            set { SetField("warnings", value); }
        }

        public Int32? Notes
        {
            get { return Field<Int32?>("notes"); }
            set { SetField("notes", value); }
        }

        public Boolean? DbReady
        {
            get { return Field<Boolean?>("db_ready"); }
            set { SetField("db_ready", value); }
        }

        public Boolean? MaskDm
        {
            get { return Field<Boolean?>("mask_dm"); }
            set { SetField("mask_dm", value); }
        }

        public Boolean? DmReady
        {
            get { return Field<Boolean?>("dm_ready"); }
            set { SetField("dm_ready", value); }
        }

        public Boolean? DbNeedsSave
        {
            get { return Field<Boolean?>("db_needs_save"); }
            set { SetField("db_needs_save", value); }
        }

        public DateTime? DbLastSave
        {
            get { return Field<DateTime?>("db_last_save"); }
            set { SetField("db_last_save", value); }
        }

        public DateTime? DbSaveInt
        {
            get { return Field<DateTime?>("db_save_int"); }
            set { SetField("db_save_int", value); }
        }

        public Boolean? ExternalControl
        {
            get { return Field<Boolean?>("external_control"); }
            set { SetField("external_control", value); }
        }

        /// <summary>
        /// String columns need no nullable wrapper because string is a reference type that already
        /// allows null.
        /// </summary>
        public String InMessage
        {
            get { return Field<String>("in_message"); }
            set { SetField("in_message", value); }
        }

        public Int32? Loop
        {
            get { return Field<Int32?>("loop"); }
            set { SetField("loop", value); }
        }

        public Int32? Unit
        {
            get { return Field<Int32?>("unit"); }
            set { SetField("unit", value); }
        }

        public String Name
        {
            get { return Field<String>("name"); }
            set { SetField("name", value); }
        }

        public Int32? LID
        {
            get { return Field<Int32?>("lid"); }
            set { SetField("lid", value); }
        }

        public Int32? LanguageCc
        {
            get { return Field<Int32?>("language_cc"); }
            set { SetField("language_cc", value); }
        }

        public Int32? AdhApplication
        {
            get { return Field<Int32?>("adh_application"); }
            set { SetField("adh_application", value); }
        }

        public Int32? Anlzref
        {
            get { return Field<Int32?>("anlzref"); }
            set { SetField("anlzref", value); }
        }

        /// <summary>
        /// Byte[] is a reference type, so this column uses no Nullable wrapper; DebugOption is read
        /// and written the same way.
        /// </summary>
        public Byte[] ApplicationKey
        {
            get { return Field<Byte[]>("application_key"); }
            set { SetField("application_key", value); }
        }

        /// <summary>
        /// Raw numeric value of device_type; AnalyzerDeviceType below presents the same column as
        /// an enum.
        /// </summary>
        public Int32? DeviceType
        {
            get { return Field<Int32?>("device_type"); }
            set { SetField("device_type", value); }
        }
        /// <summary>
        /// The getter converts the current DeviceType, which may be null, through
        /// AnalyzerDeviceTypeMap. The setter converts back and assigns DeviceType, so both
        /// properties always change the same device_type column.
        /// </summary>
        public AnalyzerDeviceType AnalyzerDeviceType
        {
            get
            {
                return AnalyzerDeviceTypeMap.X.ToEnum(DeviceType);
            }
            set
            {
                DeviceType = AnalyzerDeviceTypeMap.X.ToValue(value);
            }
        }

        public Byte[] DebugOption
        {
            get { return Field<Byte[]>("debug_option"); }
            set { SetField("debug_option", value); }
        }

        public String SneFileIp
        {
            get { return Field<String>("sne_file_ip"); }
            set { SetField("sne_file_ip", value); }
        }

        public String SneAppFile
        {
            get { return Field<String>("sne_app_file"); }
            set { SetField("sne_app_file", value); }
        }

        public String SneOsFile
        {
            get { return Field<String>("sne_os_file"); }
            set { SetField("sne_os_file", value); }
        }

        public Int32? SneSimulation
        {
            get { return Field<Int32?>("sne_simulation"); }
            set { SetField("sne_simulation", value); }
        }

        public String ModbusSetting
        {
            get { return Field<String>("modbus_setting"); }
            set { SetField("modbus_setting", value); }
        }

        public String SerialNumber
        {
            get { return Field<String>("serial_number"); }
            set { SetField("serial_number", value); }
        }

        public String DmVersion
        {
            get { return Field<String>("dm_version"); }
            set { SetField("dm_version", value); }
        }

        public String LanguageVersion
        {
            get { return Field<String>("language_version"); }
            set { SetField("language_version", value); }
        }

        public Boolean? Opcflag
        {
            get { return Field<Boolean?>("opcflag"); }
            set { SetField("opcflag", value); }
        }

        public Int32? AdhTrtformat
        {
            get { return Field<Int32?>("adh_trtformat"); }
            set { SetField("adh_trtformat", value); }
        }

        /// <summary>
        /// The numeric status and its message text are stored in separate columns, so setting one
        /// leaves the other unchanged.
        /// </summary>
        public Int32? SystemStatus
        {
            get { return Field<Int32?>("system_status"); }
            set { SetField("system_status", value); }
        }

        public String SystemStatusMsg
        {
            get { return Field<String>("system_status_msg"); }
            set { SetField("system_status_msg", value); }
        }

        public String FaultDo
        {
            get { return Field<String>("fault_do"); }
            set { SetField("fault_do", value); }
        }

        public String WarningDo
        {
            get { return Field<String>("warning_do"); }
            set { SetField("warning_do", value); }
        }

        public String DbLoadFile
        {
            get { return Field<String>("db_load_file"); }
            set { SetField("db_load_file", value); }
        }

        public Int32? StartupDelay
        {
            get { return Field<Int32?>("startup_delay"); }
            set { SetField("startup_delay", value); }
        }

        /// <summary>
        /// ezchrom_binver is the last name in FieldNames. A new column needs an entry in
        /// FieldNames, an entry in Property2FieldMap and a getter and setter pair like this one,
        /// all using the same column name.
        /// </summary>
        public Int32? EzchromBinver
        {
            get { return Field<Int32?>("ezchrom_binver"); }
            set { SetField("ezchrom_binver", value); }
        }


    }

}
