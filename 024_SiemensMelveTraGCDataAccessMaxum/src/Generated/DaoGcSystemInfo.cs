/*
 * Holds one record of system, clock and network settings as private fields, each exposed through a
 * property. Each setter stores the value first and then passes a fixed field name to AddUsedField,
 * which comes from DaoGcBase. Getters only read the backing field and record nothing, so the names
 * passed to AddUsedField follow assignments, not reads. Every setter records its name even when
 * the assigned value is null or equals the value already held. ToString reports only the
 * identifier.
 */
using System;
using Siemens.MelveTra.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Object initialisers assign through these setters, so values set that way are recorded
	/// exactly like later assignments. A property that is never assigned never reaches
	/// AddUsedField.
	/// </summary>
	internal class DaoGcSystemInfo : DaoGcBase
	{
		/// <summary>
		/// _id is a plain int, so a record whose Id was never assigned reads 0 here and in
		/// ToString. The Nullable&lt;Int32&gt; fields below instead start as null.
		/// </summary>
		private int _id;
		private string _os_version;
		private string _bios_version;
		/// <summary>
		/// String and string are the same type, so Os_date behaves exactly like the other text
		/// properties.
		/// </summary>
		private String _os_date;
		private string _daylighton;
		private string _daylightoff;
		/// <summary>
		/// The explicit null initialiser equals the default for Nullable&lt;Int32&gt;. Reading
		/// Tzminuteswest before any assignment returns null, and HasValue tells that apart from a
		/// stored 0.
		/// </summary>
		private Nullable<Int32> _tzminuteswest = null;
		private string _hostname;
		private string _ip_address;
		private string _ip_address_mask;
		private string _ip_address_gateway;
		private string _ethernet_type;
		/// <summary>
		/// Integer fields such as this one are nullable, so an absent value stays distinct from any
		/// stored number, including 0.
		/// </summary>
		private Nullable<Int32> _ip_usedhcp = null;
		private string _syslog;
		private Nullable<Int32> _syslog_usedhcp = null;
		private string _timeserver;
		private Nullable<Int32> _timeserver_usedhcp = null;
		private string _ethernet_address;
		private Nullable<Int32> _flash_status = null;
		/// <summary>
		/// Date and time are held as separate strings with no parsing or validation here, so their
		/// format is whatever the caller assigns.
		/// </summary>
		private string _date;
		private string _time;
		private string _ip_email;
		private string _ip_dns;
		private Nullable<Int32> _dns_flag = null;
		private string _ip_lan2;
		private string _ip_lan2_mask;
		private string _cmd_file;
		private string _host_ip;
		private Nullable<Int32> _start_mode = null;
		private Nullable<Int32> _options = null;
		/// <summary>
		/// This is the only Nullable&lt;Boolean&gt; field, so it has three states: null, true and
		/// false.
		/// </summary>
		private Nullable<Boolean> _local_change = null;
		private string _db_save_options;
		
		/// <summary>
		/// Assigning Id records "id" again on each assignment, even when the value is unchanged.
		/// How repeated names are handled is left to AddUsedField.
		/// </summary>
		public int Id
		{
		    get { return _id; }
            set
            {
                _id = value;
                // The string passed here is spelled like the backing field, not the property.
                // Renaming the property leaves the recorded name unchanged, while editing this
                // string changes what AddUsedField receives.
                AddUsedField("id");
            }
		}

		public string Os_version
		{
		    get { return _os_version; }
            set
            {
                _os_version = value;
                AddUsedField("os_version");
            }
		}

		public string Bios_version
		{
		    get { return _bios_version; }
            set
            {
                _bios_version = value;
                AddUsedField("bios_version");
            }
		}

		public string Os_date
		{
		    get { return _os_date; }
            set
            {
                _os_date = value;
                AddUsedField("os_date");
            }
		}

		public string Daylighton
		{
		    get { return _daylighton; }
            set
            {
                _daylighton = value;
                AddUsedField("daylighton");
            }
		}

		public string Daylightoff
		{
		    get { return _daylightoff; }
            set
            {
                _daylightoff = value;
                AddUsedField("daylightoff");
            }
		}
		
		/// <summary>
		/// Assigning null to Tzminuteswest still records "tzminuteswest", so clearing a value
		/// counts as a use just like storing a number.
		/// </summary>
		public Nullable<Int32> Tzminuteswest
		{
		    get { return _tzminuteswest; }
            set
            {
                _tzminuteswest = value;
                AddUsedField("tzminuteswest");
            }
		}

		public string Hostname
		{
		    get { return _hostname; }
            set
            {
                _hostname = value;
                AddUsedField("hostname");
            }
		}

		public string Ip_address
		{
		    get { return _ip_address; }
            set
            {
                _ip_address = value;
                AddUsedField("ip_address");
            }
		}

		public string Ip_address_mask
		{
		    get { return _ip_address_mask; }
            set
            {
                _ip_address_mask = value;
                AddUsedField("ip_address_mask");
            }
		}

		public string Ip_address_gateway
		{
		    get { return _ip_address_gateway; }
            set
            {
                _ip_address_gateway = value;
                AddUsedField("ip_address_gateway");
            }
		}

		public string Ethernet_type
		{
		    get { return _ethernet_type; }
            set
            {
                _ethernet_type = value;
                AddUsedField("ethernet_type");
            }
		}
		
		/// <summary>
		/// Like the other nullable properties, Ip_usedhcp takes null through its setter without a
		/// check, and the name is recorded either way.
		/// </summary>
		public Nullable<Int32> Ip_usedhcp
		{
		    get { return _ip_usedhcp; }
            set
            {
                _ip_usedhcp = value;
                AddUsedField("ip_usedhcp");
            }
		}

		public string Syslog
		{
		    get { return _syslog; }
            set
            {
                _syslog = value;
                AddUsedField("syslog");
            }
		}
		
		public Nullable<Int32> Syslog_usedhcp
		{
		    get { return _syslog_usedhcp; }
            set
            {
                _syslog_usedhcp = value;
                AddUsedField("syslog_usedhcp");
            }
		}

		public string Timeserver
		{
		    get { return _timeserver; }
            set
            {
                _timeserver = value;
                AddUsedField("timeserver");
            }
		}
		
		public Nullable<Int32> Timeserver_usedhcp
		{
		    get { return _timeserver_usedhcp; }
            set
            {
                _timeserver_usedhcp = value;
                AddUsedField("timeserver_usedhcp");
            }
		}

		public string Ethernet_address
		{
		    get { return _ethernet_address; }
            set
            {
                _ethernet_address = value;
                AddUsedField("ethernet_address");
            }
		}
		
		/// <summary>
		/// Flash_status and the other integer properties do no range check, so any Int32 or null is
		/// stored as given.
		/// </summary>
		public Nullable<Int32> Flash_status
		{
		    get { return _flash_status; }
            set
            {
                _flash_status = value;
                AddUsedField("flash_status");
            }
		}

		public string Date
		{
		    get { return _date; }
            set
            {
                _date = value;
                AddUsedField("date");
            }
		}

		public string Time
		{
		    get { return _time; }
            set
            {
                _time = value;
                AddUsedField("time");
            }
		}

		public string Ip_email
		{
		    get { return _ip_email; }
            set
            {
                _ip_email = value;
                AddUsedField("ip_email");
            }
		}

		public string Ip_dns
		{
		    get { return _ip_dns; }
            set
            {
                _ip_dns = value;
                AddUsedField("ip_dns");
            }
		}
		
		public Nullable<Int32> Dns_flag
		{
		    get { return _dns_flag; }
            set
            {
                _dns_flag = value;
                AddUsedField("dns_flag");
            }
		}

		public string Ip_lan2
		{
		    get { return _ip_lan2; }
            set
            {
                _ip_lan2 = value;
                AddUsedField("ip_lan2");
            }
		}

		public string Ip_lan2_mask
		{
		    get { return _ip_lan2_mask; }
            set
            {
                _ip_lan2_mask = value;
                AddUsedField("ip_lan2_mask");
            }
		}

		public string Cmd_file
		{
		    get { return _cmd_file; }
            set
            {
                _cmd_file = value;
                AddUsedField("cmd_file");
            }
		}

		public string Host_ip
		{
		    get { return _host_ip; }
            set
            {
                _host_ip = value;
                AddUsedField("host_ip");
            }
		}
		
		public Nullable<Int32> Start_mode
		{
		    get { return _start_mode; }
            set
            {
                _start_mode = value;
                AddUsedField("start_mode");
            }
		}
		
		public Nullable<Int32> Options
		{
		    get { return _options; }
            set
            {
                _options = value;
                AddUsedField("options");
            }
		}
		
		/// <summary>
		/// Setting null records "local_change" just as setting true or false does.
		/// </summary>
		public Nullable<Boolean> Local_change
		{
		    get { return _local_change; }
            set
            {
                _local_change = value;
                AddUsedField("local_change");
            }
		}

		/// <summary>
		/// Db_save_options follows the same pattern as the rest: store first, then record, so the
		/// field already holds the new value when AddUsedField is called.
		/// </summary>
		public string Db_save_options
		{
		    get { return _db_save_options; }
            set
            {
                _db_save_options = value;
                AddUsedField("db_save_options");
            }
		}

        /// <summary>
        /// Only _id is included, followed by a separator with nothing after it. For Id 7 this
        /// returns "DaoGcSystemInfo: id=7, ", and the other fields never appear.
        /// </summary>
        public override string ToString()
		{
		    return "DaoGcSystemInfo: id=" + _id.ToString() + ", " ;
		}
	}
}
