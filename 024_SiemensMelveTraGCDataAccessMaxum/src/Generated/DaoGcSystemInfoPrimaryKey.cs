namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary> This class defines the structure of an DaoGcSystemInfoPrimaryKey. </summary>
    internal class DaoGcSystemInfoPrimaryKey : SelectionKeyBase
    {
		#region Id.
		/// <summary> Name: id, description: System identification. </summary>
		public int Id
		{
			// Every property of this key is write-only, so a key is built by setting just the
			// fields to select on and cannot be read back. Each setter passes the C# property
			// name, with its casing, to AddProperty.
			set { AddProperty("Id", value); }
		}
		#endregion

		#region Os_version.
		/// <summary> Name: os_version, description: OS-version. </summary>
		public string Os_version
		{
			// The key name is the property name as spelled here, not the lower-case column name in
			// the summary. Renaming the property without changing this string keeps the old key
			// name.
			set { AddProperty("Os_version", value); }
		}
		#endregion

		#region Bios_version.
		/// <summary> Name: bios_version, description: BIOS version. </summary>
		public string Bios_version
		{
			set { AddProperty("Bios_version", value); }
		}
		#endregion

		#region Os_date.
		/// <summary> Name: os_date, description: OS date. </summary>
		public string Os_date
		{
			set { AddProperty("Os_date", value); }
		}
		#endregion

		#region Daylighton.
		/// <summary> Name: daylighton, description: Time change begin. </summary>
		public string Daylighton
		{
			set { AddProperty("Daylighton", value); }
		}
		#endregion

		#region Daylightoff.
		/// <summary> Name: daylightoff, description: Time change end. </summary>
		public string Daylightoff
		{
			set { AddProperty("Daylightoff", value); }
		}
		#endregion

		#region Tzminuteswest.
		/// <summary> Name: tzminuteswest, description: Time zone. </summary>
		public int? Tzminuteswest
		{
			// Being nullable, assigning null still reaches AddProperty with a null value. How a
			// null entry affects the selection is decided by SelectionKeyBase.
			set { AddProperty("Tzminuteswest", value); }
		}
		#endregion

		#region Hostname.
		/// <summary> Name: hostname, description: Hostname of CMM/OBSV. </summary>
		public string Hostname
		{
			set { AddProperty("Hostname", value); }
		}
		#endregion

		#region Ip_address.
		/// <summary> Name: ip_address, description: IP address CMM/OBSV. </summary>
		public string Ip_address
		{
			set { AddProperty("Ip_address", value); }
		}
		#endregion

		#region Ip_address_mask.
		/// <summary> Name: ip_address_mask, description: IP address mask CMM/OBSV. </summary>
		public string Ip_address_mask
		{
			set { AddProperty("Ip_address_mask", value); }
		}
		#endregion

		#region Ip_address_gateway.
		/// <summary> Name: ip_address_gateway, description: IP address gateway CMM/OBSV. </summary>
		public string Ip_address_gateway
		{
			set { AddProperty("Ip_address_gateway", value); }
		}
		#endregion

		#region Ethernet_type.
		/// <summary> Name: ethernet_type, description: Ethernet-cable type. </summary>
		public string Ethernet_type
		{
			set { AddProperty("Ethernet_type", value); }
		}
		#endregion

		#region Ip_usedhcp.
		/// <summary> Name: ip_usedhcp, description: Use DHCP. </summary>
		public int? Ip_usedhcp
		{
			// The DHCP and flag fields are nullable ints, not bools, so any integer is passed
			// through unchanged.
			set { AddProperty("Ip_usedhcp", value); }
		}
		#endregion

		#region Syslog.
		/// <summary> Name: syslog, description: Syslog server. </summary>
		public string Syslog
		{
			set { AddProperty("Syslog", value); }
		}
		#endregion

		#region Syslog_usedhcp.
		/// <summary> Name: syslog_usedhcp, description: Syslog via DHCP. </summary>
		public int? Syslog_usedhcp
		{
			set { AddProperty("Syslog_usedhcp", value); }
		}
		#endregion

		#region Timeserver.
		/// <summary> Name: timeserver, description: Time server. </summary>
		public string Timeserver
		{
			set { AddProperty("Timeserver", value); }
		}
		#endregion

		#region Timeserver_usedhcp.
		/// <summary> Name: timeserver_usedhcp, description: Time server via DHCP. </summary>
		public int? Timeserver_usedhcp
		{
			set { AddProperty("Timeserver_usedhcp", value); }
		}
		#endregion

		#region Ethernet_address.
		/// <summary> Name: ethernet_address, description: Ethernet address. </summary>
		public string Ethernet_address
		{
			set { AddProperty("Ethernet_address", value); }
		}
		#endregion

		#region Flash_status.
		/// <summary> Name: flash_status, description: Is a record waiting for flash. </summary>
		public int? Flash_status
		{
			set { AddProperty("Flash_status", value); }
		}
		#endregion

		#region Date.
		/// <summary> Name: date, description: Last configuration date. </summary>
		public string Date
		{
			// Date and time are kept as strings. Nothing here parses or checks their format.
			set { AddProperty("Date", value); }
		}
		#endregion

		#region Time.
		/// <summary> Name: time, description: Last configuration time. </summary>
		public string Time
		{
			set { AddProperty("Time", value); }
		}
		#endregion

		#region Ip_email.
		/// <summary> Name: ip_email, description: Address of email-server. </summary>
		public string Ip_email
		{
			set { AddProperty("Ip_email", value); }
		}
		#endregion

		#region Ip_dns.
		/// <summary> Name: ip_dns, description: Address of DNS-server. </summary>
		public string Ip_dns
		{
			set { AddProperty("Ip_dns", value); }
		}
		#endregion

		#region Dns_flag.
		/// <summary> Name: dns_flag. </summary>
		public int? Dns_flag
		{
			set { AddProperty("Dns_flag", value); }
		}
		#endregion

		#region Ip_lan2.
		/// <summary> Name: ip_lan2, description: IP-Address of LAN2. </summary>
		public string Ip_lan2
		{
			set { AddProperty("Ip_lan2", value); }
		}
		#endregion

		#region Ip_lan2_mask.
		/// <summary> Name: ip_lan2_mask, description: IP-Address mask of LAN2. </summary>
		public string Ip_lan2_mask
		{
			set { AddProperty("Ip_lan2_mask", value); }
		}
		#endregion

		#region Cmd_file.
		/// <summary> Name: cmd_file, description: Location of commandfile. </summary>
		public string Cmd_file
		{
			set { AddProperty("Cmd_file", value); }
		}
		#endregion

		#region Host_ip.
		/// <summary> Name: host_ip, description: Ip/expansion of host. </summary>
		public string Host_ip
		{
			set { AddProperty("Host_ip", value); }
		}
		#endregion

		#region Start_mode.
		/// <summary> Name: start_mode, description: Start CMMS(2)/OBSVIZ(3)/Database-maintenance(4). </summary>
		public int? Start_mode
		{
			// There is no range check here: any int, including values other than the 2, 3 and 4
			// named above, is passed on as given.
			set { AddProperty("Start_mode", value); }
		}
		#endregion

		#region Options.
		/// <summary> Name: options, description: Selected CMMS/OBSV options. </summary>
		public int? Options
		{
			set { AddProperty("Options", value); }
		}
		#endregion

		#region Local_change.
		/// <summary> Name: local_change, description: Is used if local data are changed (offline changes) Used as a toggle. </summary>
		public bool? Local_change
		{
			// This is the only boolean field in the key. Like the others, a null value is handed
			// on as null.
			set { AddProperty("Local_change", value); }
		}
		#endregion

		#region Db_save_options.
		/// <summary> Name: db_save_options, description: Options selection for database-maintenance. </summary>
		public string Db_save_options
		{
			set { AddProperty("Db_save_options", value); }
		}
		#endregion
	}
}
