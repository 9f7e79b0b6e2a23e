/*
 * Builds a selection key for system-control records out of write-only properties. Each setter
 * passes a fixed name and the assigned value to AddProperty, inherited from SelectionKeyBase.
 * Callers set only the properties they want in the key. Nothing here reads a value back, checks a
 * value, or requires properties to be set in any order.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// No property has a getter, so a key built from this class can only be filled in, never
	/// inspected, through these members.
	/// </summary>
	internal class DaoGcSystemControlPrimaryKey : SelectionKeyBase
	{
		#region Properties

		/// <summary>
		/// Id is the only non-nullable property, so setting it always passes a number, zero
		/// included. The other int, bool and DateTime properties are nullable and can pass null.
		/// </summary>
		public int Id
		{
			// Each literal matches its property name exactly in spelling, case and underscores.
			// Renaming a property leaves the name given to AddProperty unchanged unless its
			// literal is changed as well.
			set {AddProperty("Id", value);}
		}

		public int? Interval
		{
			set {AddProperty("Interval", value);}
		}

		public int? Ticktime
		{
			set {AddProperty("Ticktime", value);}
		}

		public int? Counter
		{
			set {AddProperty("Counter", value);}
		}

		public bool? Active
		{
			set {AddProperty("Active", value);}
		}

		public bool? Continuous
		{
			set {AddProperty("Continuous", value);}
		}

		public string Version
		{
			set {AddProperty("Version", value);}
		}

		public string Revision
		{
			set {AddProperty("Revision", value);}
		}

		/// <summary>
		/// DateTime values reach AddProperty as they are assigned, with no conversion or kind
		/// adjustment in this class.
		/// </summary>
		public System.DateTime? Boot_date
		{
			set {AddProperty("Boot_date", value);}
		}

		public System.DateTime? Down_date
		{
			set {AddProperty("Down_date", value);}
		}

		public int? Boot_count
		{
			set {AddProperty("Boot_count", value);}
		}

		public int? Status_type
		{
			set {AddProperty("Status_type", value);}
		}

		public int? Errors
		{
			set {AddProperty("Errors", value);}
		}

		public int? Warnings
		{
			set {AddProperty("Warnings", value);}
		}

		public int? Notes
		{
			set {AddProperty("Notes", value);}
		}

		public bool? Db_ready
		{
			set {AddProperty("Db_ready", value);}
		}

		public bool? Mask_dm
		{
			set {AddProperty("Mask_dm", value);}
		}

		public bool? Dm_ready
		{
			set {AddProperty("Dm_ready", value);}
		}

		public bool? Db_needs_save
		{
			set {AddProperty("Db_needs_save", value);}
		}

		public System.DateTime? Db_last_save
		{
			set {AddProperty("Db_last_save", value);}
		}

		public System.DateTime? Db_save_int
		{
			set {AddProperty("Db_save_int", value);}
		}

		public bool? External_control
		{
			set {AddProperty("External_control", value);}
		}

		/// <summary>
		/// String properties have no null or length check here, so a null or empty string goes to
		/// AddProperty unchanged.
		/// </summary>
		public string In_message
		{
			set {AddProperty("In_message", value);}
		}

		public int? Loop
		{
			set {AddProperty("Loop", value);}
		}

		public int? Unit
		{
			set {AddProperty("Unit", value);}
		}

		public string Name
		{
			set {AddProperty("Name", value);}
		}

		public int? Lid
		{
			set {AddProperty("Lid", value);}
		}

		public int? Language_cc
		{
			set {AddProperty("Language_cc", value);}
		}

		public int? Adh_application
		{
			set {AddProperty("Adh_application", value);}
		}

		public int? Anlzref
		{
			set {AddProperty("Anlzref", value);}
		}

		public int? Device_type
		{
			set {AddProperty("Device_type", value);}
		}

		/// <summary>
		/// Setting the same property twice calls AddProperty twice with the same name. Whatever
		/// follows from that depends on SelectionKeyBase.
		/// </summary>
		public string Sne_file_ip
		{
			set {AddProperty("Sne_file_ip", value);}
		}

		public string Sne_app_file
		{
			set {AddProperty("Sne_app_file", value);}
		}

		public string Sne_os_file
		{
			set {AddProperty("Sne_os_file", value);}
		}

		public int? Sne_simulation
		{
			set {AddProperty("Sne_simulation", value);}
		}

		public string Modbus_setting
		{
			set {AddProperty("Modbus_setting", value);}
		}

		public string Serial_number
		{
			set {AddProperty("Serial_number", value);}
		}

		public string Dm_version
		{
			set {AddProperty("Dm_version", value);}
		}

		public string Language_version
		{
			set {AddProperty("Language_version", value);}
		}

		public bool? Opcflag
		{
			set {AddProperty("Opcflag", value);}
		}

		public int? Adh_trtformat
		{
			set {AddProperty("Adh_trtformat", value);}
		}

		public int? System_status
		{
			set {AddProperty("System_status", value);}
		}

		public string System_status_msg
		{
			set {AddProperty("System_status_msg", value);}
		}

		public string Fault_do
		{
			set {AddProperty("Fault_do", value);}
		}

		public string Warning_do
		{
			set {AddProperty("Warning_do", value);}
		}

		public string Db_load_file
		{
			set {AddProperty("Db_load_file", value);}
		}

		public int? Startup_delay
		{
			set {AddProperty("Startup_delay", value);}
		}

		public int? Ezchrom_binver
		{
			// Like every other setter, this one only forwards the value, so the key holds just the
			// properties a caller actually assigned.
			set {AddProperty("Ezchrom_binver", value);}
		}
		#endregion Properties
	}
}
