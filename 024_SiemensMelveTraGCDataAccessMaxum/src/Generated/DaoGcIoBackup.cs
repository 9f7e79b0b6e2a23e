/*
 * Holds one record of device values in nullable fields and tracks which of them were assigned.
 * Each property setter stores its value and then passes a fixed lowercase field name, the property
 * name lowercased, to the inherited AddUsedField. Only the properties a caller writes are reported
 * that way, since reading a property reports nothing. ToString shows just the device name.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	internal class DaoGcIoBackup : DaoGcBase
	{
		#region Fields
		/// <summary>
		/// Starts as an empty string rather than null, so ToString can call _devicename.ToString()
		/// on a fresh instance; every other field stays null until its property is set.
		/// </summary>
		private string _devicename="";
		private string _networkname;
		private string _deviceaddress;
		private int? _nodenumber;
		private string _mymodule;
		private bool? _configure;
		private int? _xecute;
		private bool? _restore;
		private int? _initialized;
		private bool? _manual;
		private int? _mod_status;
		private int? _old_status;
		private int? _ee_wr_count;
		private int? _slot_no;
		private int? _mode;
		#endregion

		#region Properties
		public string Devicename
		{
			get { return _devicename;}
			// Assigning the same value again still calls AddUsedField, because the setter never
			// compares the old and new values.
			set { _devicename=value; AddUsedField("devicename");}
		}
		public string Networkname
		{
			get { return _networkname;}
			set { _networkname=value; AddUsedField("networkname");}
		}
		public string Deviceaddress
		{
			get { return _deviceaddress;}
			set { _deviceaddress=value; AddUsedField("deviceaddress");}
		}
		public int? Nodenumber
		{
			get { return _nodenumber;}
			set { _nodenumber=value; AddUsedField("nodenumber");}
		}
		public string Mymodule
		{
			get { return _mymodule;}
			set { _mymodule=value; AddUsedField("mymodule");}
		}
		public bool? Configure
		{
			get { return _configure;}
			set { _configure=value; AddUsedField("configure");}
		}
		public int? Xecute
		{
			get { return _xecute;}
			set { _xecute=value; AddUsedField("xecute");}
		}
		public bool? Restore
		{
			get { return _restore;}
			set { _restore=value; AddUsedField("restore");}
		}
		public int? Initialized
		{
			get { return _initialized;}
			set { _initialized=value; AddUsedField("initialized");}
		}
		public bool? Manual
		{
			get { return _manual;}
			set { _manual=value; AddUsedField("manual");}
		}
		public int? Mod_status
		{
			get { return _mod_status;}
			set { _mod_status=value; AddUsedField("mod_status");}
		}
		public int? Old_status
		{
			get { return _old_status;}
			set { _old_status=value; AddUsedField("old_status");}
		}
		public int? Ee_wr_count
		{
			get { return _ee_wr_count;}
			set { _ee_wr_count=value; AddUsedField("ee_wr_count");}
		}
		public int? Slot_no
		{
			get { return _slot_no;}
			set { _slot_no=value; AddUsedField("slot_no");}
		}
		public int? Mode
		{
			get { return _mode;}
			set { _mode=value; AddUsedField("mode");}
		}
		#endregion

		#region Special Code
		/// <summary>Provides a string representation of the object instance.</summary>
		public override string ToString ()
		{
			// Only the device name is shown, so a fresh instance gives "DaoGcIoBackup:
			// devicename=, " with the trailing separator.
			return "DaoGcIoBackup: devicename=" + _devicename.ToString () + ", ";
		}
		#endregion
	}
}
