using System;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// DAO class GC_SYSTEM_INFO: System time information
	///
	/// Columns:
	/// ID: Primary key
	/// OS_VERSION: Operating system
	/// BIOS_VERSION: Firmware version
	/// OS_DATE: Software build date
	/// DAYLIGHTON: Daylight saving time on
	/// DAYLIGHTOFF: Daylight saving time off
	/// TZMINUTESWEST: Difference between UTC and local standard time, in minutes
	/// HOSTNAME: Computer
	/// IP_ADDRESS: Ip address
	/// IP_ADDRESS_MASK: Subnet mask
	/// IP_ADDRESS_GATEWAY: Gateway
	/// ETHERNET_TYPE: Ethernet type
	/// IP_USEDHCP: Use IP address from DHCP
	/// SYSLOG: Syslog server (IP address)
	/// SYSLOG_USEDHCP: Syslog
	/// TIMESERVER: Timeserver (IP address)
	/// TIMESERVER_USEDHCP: Timeserver
	/// ETHERNET_ADDRESS: Ethernet address
	/// FLASH_STATUS: Status of the last Flash card read/write operation
	/// DATE: Date
	/// TIME: Time
	/// IP_EMAIL: Mail server (IP address)
	/// IP_DNS: Domain name server (IP address)
	/// DNS_FLAG: Dns flag
	/// IP_LAN2: LAN2: Ip address
	/// IP_LAN2_MASK: LAN2: Subnet mask
	/// CMD_FILE: External command file
	/// HOST_IP: Host name (IP address)
	/// START_MODE: Start mode after a cold/warm start
	/// OPTIONS: Options
	/// LOCAL_CHANGE: Time was changed locally
	/// DB_SAVE_OPTIONS: Database save options
	/// SW_BOOTLOADER_VERSION: Booloader software version
	/// SW_OS_VERSION: Operating system software version
	/// HW_CAC_VERSION: CAC hardware version
	/// HW_SIB_VERSION: SIB hardware version
    /// </summary>
	internal class DaoGcSystemInfo : DaoGcBase
	{
		/// <summary>
		/// The constructor sets nothing, so a new instance has no used fields until properties are
		/// assigned.
		/// </summary>
		public DaoGcSystemInfo() {

		}
		
		/// <summary>
		/// Backing fields start at their defaults (0, null, or an empty Nullable), and no fields
		/// are marked as used until a setter runs, so only assigned columns take part in the
		/// write-back.
		/// </summary>
		private int _id;
		private string _os_version;
		private string _bios_version;
		private string _os_date;
		private string _daylighton;
		private string _daylightoff;
		/// <summary>
		/// This value is nullable, so null stands for an unset or database-null offset rather than
		/// zero. Zero is a real offset meaning local standard time equals UTC.
		/// </summary>
		private System.Nullable<int> _tzminuteswest = default(System.Nullable<int>);
		private string _hostname;
		private string _ip_address;
		private string _ip_address_mask;
		private string _ip_address_gateway;
		private string _ethernet_type;
		private System.Nullable<int> _ip_usedhcp = default(System.Nullable<int>);
		private string _syslog;
		private System.Nullable<int> _syslog_usedhcp = default(System.Nullable<int>);
		private string _timeserver;
		private System.Nullable<int> _timeserver_usedhcp = default(System.Nullable<int>);
		private string _ethernet_address;
		private System.Nullable<int> _flash_status = default(System.Nullable<int>);
		private string _date;
		private string _time;
		private string _ip_email;
		private string _ip_dns;
		private System.Nullable<int> _dns_flag = default(System.Nullable<int>);
		private string _ip_lan2;
		private string _ip_lan2_mask;
		private string _cmd_file;
		private string _host_ip;
		private System.Nullable<int> _start_mode = default(System.Nullable<int>);
		private System.Nullable<int> _options = default(System.Nullable<int>);
		/// <summary>
		/// This is a nullable bool, so the flag has three states: true, false and unset.
		/// </summary>
		private System.Nullable<bool> _local_change = default(System.Nullable<bool>);
		private string _db_save_options;
		private string _sw_bootloader_version;
		private string _sw_os_version;
		private string _hw_cac_version;
		private string _hw_sib_version;
		/// <summary>
		/// Primary key
		/// </summary>
		public int Id {
			// Getters have no side effects. Reading a property never marks its field as used.
			get
			{
				return _id;
			}
			set {
				// Every setter marks its column as used even when the new value equals the old
				// one, so assigning the same value still counts as a change.
				_id = value;
				// The name passed to AddUsedField is the lower-case column name. It must match the
				// column spelling exactly, or a change to this property is not recognized as a
				// changed field.
				AddUsedField("id");
			}
		}
		/// <summary>
		/// Operating system
		/// </summary>
		public string Os_version {
			get
			{
				return _os_version;
			}
			set {
				// A null or empty string is stored as given and still marks the column as used. No
				// trimming or validation is done here.
				_os_version = value;
				AddUsedField("os_version");
			}
		}
		/// <summary>
		/// Firmware version
		/// </summary>
		public string Bios_version {
			get
			{
				return _bios_version;
			}
			set {
				_bios_version = value;
				AddUsedField("bios_version");
			}
		}
		/// <summary>
		/// Software build date
		/// </summary>
		public string Os_date {
			get
			{
				return _os_date;
			}
			set {
				_os_date = value;
				AddUsedField("os_date");
			}
		}
		/// <summary>
		/// Daylight saving time on
		/// </summary>
		public string Daylighton {
			get
			{
				return _daylighton;
			}
			set {
				_daylighton = value;
				AddUsedField("daylighton");
			}
		}
		/// <summary>
		/// Daylight saving time off
		/// </summary>
		public string Daylightoff {
			get
			{
				return _daylightoff;
			}
			set {
				_daylightoff = value;
				AddUsedField("daylightoff");
			}
		}
		/// <summary>
		/// Difference between UTC and local standard time, in minutes
		/// </summary>
		public System.Nullable<int> Tzminuteswest {
			get
			{
				return _tzminuteswest;
			}
			set {
				// Assigning null still marks the column as used, so null is written as a value
				// rather than skipped.
				_tzminuteswest = value;
				AddUsedField("tzminuteswest");
			}
		}
		/// <summary>
		/// Computer
		/// </summary>
		public string Hostname {
			get
			{
				return _hostname;
			}
			set {
				_hostname = value;
				AddUsedField("hostname");
			}
		}
		/// <summary>
		/// Ip address
		/// </summary>
		public string Ip_address {
			get
			{
				return _ip_address;
			}
			set {
				_ip_address = value;
				AddUsedField("ip_address");
			}
		}
		/// <summary>
		/// Subnet mask
		/// </summary>
		public string Ip_address_mask {
			get
			{
				return _ip_address_mask;
			}
			set {
				_ip_address_mask = value;
				AddUsedField("ip_address_mask");
			}
		}
		/// <summary>
		/// Gateway
		/// </summary>
		public string Ip_address_gateway {
			get
			{
				return _ip_address_gateway;
			}
			set {
				_ip_address_gateway = value;
				AddUsedField("ip_address_gateway");
			}
		}
		/// <summary>
		/// Ethernet type
		/// </summary>
		public string Ethernet_type {
			get
			{
				return _ethernet_type;
			}
			set {
				_ethernet_type = value;
				AddUsedField("ethernet_type");
			}
		}
		/// <summary>
		/// Use IP address from DHCP
		/// </summary>
		public System.Nullable<int> Ip_usedhcp {
			get
			{
				return _ip_usedhcp;
			}
			set {
				_ip_usedhcp = value;
				AddUsedField("ip_usedhcp");
			}
		}
		/// <summary>
		/// Syslog server (IP address)
		/// </summary>
		public string Syslog {
			get
			{
				return _syslog;
			}
			set {
				_syslog = value;
				AddUsedField("syslog");
			}
		}
		/// <summary>
		/// Syslog
		/// </summary>
		public System.Nullable<int> Syslog_usedhcp {
			get
			{
				return _syslog_usedhcp;
			}
			set {
				_syslog_usedhcp = value;
				AddUsedField("syslog_usedhcp");
			}
		}
		/// <summary>
		/// Timeserver (IP address)
		/// </summary>
		public string Timeserver {
			get
			{
				return _timeserver;
			}
			set {
				_timeserver = value;
				AddUsedField("timeserver");
			}
		}
		/// <summary>
		/// Timeserver
		/// </summary>
		public System.Nullable<int> Timeserver_usedhcp {
			get
			{
				return _timeserver_usedhcp;
			}
			set {
				_timeserver_usedhcp = value;
				AddUsedField("timeserver_usedhcp");
			}
		}
		/// <summary>
		/// Ethernet address
		/// </summary>
		public string Ethernet_address {
			get
			{
				return _ethernet_address;
			}
			set {
				_ethernet_address = value;
				AddUsedField("ethernet_address");
			}
		}
		/// <summary>
		/// Status of the last Flash card read/write operation
		/// </summary>
		public System.Nullable<int> Flash_status {
			get
			{
				return _flash_status;
			}
			set {
				_flash_status = value;
				AddUsedField("flash_status");
			}
		}
		/// <summary>
		/// Date
		/// </summary>
		public string Date {
			get
			{
				return _date;
			}
			set {
				_date = value;
				AddUsedField("date");
			}
		}
		/// <summary>
		/// Time
		/// </summary>
		public string Time {
			get
			{
				return _time;
			}
			set {
				_time = value;
				AddUsedField("time");
			}
		}
		/// <summary>
		/// Mail server (IP address)
		/// </summary>
		public string Ip_email {
			get
			{
				return _ip_email;
			}
			set {
				_ip_email = value;
				AddUsedField("ip_email");
			}
		}
		/// <summary>
		/// Domain name server (IP address)
		/// </summary>
		public string Ip_dns {
			get
			{
				return _ip_dns;
			}
			set {
				_ip_dns = value;
				AddUsedField("ip_dns");
			}
		}
		/// <summary>
		/// Dns flag
		/// </summary>
		public System.Nullable<int> Dns_flag {
			get
			{
				return _dns_flag;
			}
			set {
				_dns_flag = value;
				AddUsedField("dns_flag");
			}
		}
		/// <summary>
		/// LAN2: Ip address
		/// </summary>
		public string Ip_lan2 {
			get
			{
				return _ip_lan2;
			}
			set {
				_ip_lan2 = value;
				AddUsedField("ip_lan2");
			}
		}
		/// <summary>
		/// LAN2: Subnet mask
		/// </summary>
		public string Ip_lan2_mask {
			get
			{
				return _ip_lan2_mask;
			}
			set {
				_ip_lan2_mask = value;
				AddUsedField("ip_lan2_mask");
			}
		}
		/// <summary>
		/// External command file
		/// </summary>
		public string Cmd_file {
			get
			{
				return _cmd_file;
			}
			set {
				_cmd_file = value;
				AddUsedField("cmd_file");
			}
		}
		/// <summary>
		/// Host name (IP address)
		/// </summary>
		public string Host_ip {
			get
			{
				return _host_ip;
			}
			set {
				_host_ip = value;
				AddUsedField("host_ip");
			}
		}
		/// <summary>
		/// Start mode after a cold/warm start
		/// </summary>
		public System.Nullable<int> Start_mode {
			get
			{
				return _start_mode;
			}
			set {
				_start_mode = value;
				AddUsedField("start_mode");
			}
		}
		/// <summary>
		/// Options
		/// </summary>
		public System.Nullable<int> Options {
			get
			{
				return _options;
			}
			set {
				_options = value;
				AddUsedField("options");
			}
		}
		/// <summary>
		/// Time was changed locally
		/// </summary>
		public System.Nullable<bool> Local_change {
			get
			{
				return _local_change;
			}
			set {
				_local_change = value;
				AddUsedField("local_change");
			}
		}
		/// <summary>
		/// Database save options
		/// </summary>
		public string Db_save_options {
			get
			{
				return _db_save_options;
			}
			set {
				_db_save_options = value;
				AddUsedField("db_save_options");
			}
		}
		/// <summary>
		/// Booloader software version
		/// </summary>
		public string Sw_bootloader_version {
			get
			{
				return _sw_bootloader_version;
			}
			set {
				// The column name sw_bootloader_version is the one used in the change list,
				// whatever the wording of the description above says.
				_sw_bootloader_version = value;
				AddUsedField("sw_bootloader_version");
			}
		}
		/// <summary>
		/// Operating system software version
		/// </summary>
		public string Sw_os_version {
			get
			{
				return _sw_os_version;
			}
			set {
				_sw_os_version = value;
				AddUsedField("sw_os_version");
			}
		}
		/// <summary>
		/// CAC hardware version
		/// </summary>
		public string Hw_cac_version {
			get
			{
				return _hw_cac_version;
			}
			set {
				_hw_cac_version = value;
				AddUsedField("hw_cac_version");
			}
		}
		/// <summary>
		/// SIB hardware version
		/// </summary>
		public string Hw_sib_version {
			get
			{
				return _hw_sib_version;
			}
			set {
				_hw_sib_version = value;
				AddUsedField("hw_sib_version");
			}
		}

        /// <summary>
        /// Only the key is shown, for example "DaoGcSystemInfo: id=7, ", including the trailing
        /// comma and space. Other fields are left out even when they are set.
        /// </summary>
        override public String ToString()
        {
            // The _id field is a non-nullable int, so ToString never fails on a missing key. An
            // unassigned instance shows id=0.
            return "DaoGcSystemInfo: "
                + "id=" + _id.ToString() + ", ";
        }
    }
}
