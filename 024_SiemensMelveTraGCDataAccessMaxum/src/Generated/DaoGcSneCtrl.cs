/*
 * Holds one row of the GC_sne_ctrl table as typed properties and records which columns a caller
 * has set. Each setter stores the value in its backing field and then calls AddUsedField from
 * DaoGcBase with the lowercase column name. Getters only read the field. The set of used fields
 * grows with every assignment, even when the value does not change, and reading a property never
 * adds to it.
 */
#pragma warning disable 1591
#pragma warning disable 649

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	
	/// <summary>
	/// Data Access Object for GcSneCtrl Business Object Implementing Database Access (table: GC_sne_ctrl)
	/// </summary>
	internal class DaoGcSneCtrl: DaoGcBase
	{
		public int Id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
				// AddUsedField gets the lowercase column name, not the property name, so setting
				// Id records "id". Assigning the same value twice calls AddUsedField twice.
				AddUsedField("id");
			}
		}
		
		public string Sne_name
		{
			get
			{
				return this._sne_name;
			}
			set
			{
				this._sne_name = value;
				AddUsedField("sne_name");
			}
		}
		
		/// <summary>
		/// Nullable properties accept null, and assigning null still records the column as used.
		/// </summary>
		public System.Nullable<int> Sne_type
		{
			get
			{
				return this._sne_type;
			}
			set
			{
				this._sne_type = value;
				AddUsedField("sne_type");
			}
		}
		
		public string Serial_number
		{
			get
			{
				return this._serial_number;
			}
			set
			{
				this._serial_number = value;
				AddUsedField("serial_number");
			}
		}
		
		public string Sne_version
		{
			get
			{
				return this._sne_version;
			}
			set
			{
				this._sne_version = value;
				AddUsedField("sne_version");
			}
		}
		
		public string Os_version
		{
			get
			{
				return this._os_version;
			}
			set
			{
				this._os_version = value;
				AddUsedField("os_version");
			}
		}
		
		public System.Nullable<bool> Enable
		{
			get
			{
				return this._enable;
			}
			set
			{
				this._enable = value;
				AddUsedField("enable");
			}
		}
		
		public System.Nullable<int> Status
		{
			get
			{
				return this._status;
			}
			set
			{
				this._status = value;
				AddUsedField("status");
			}
		}
		
		public System.Nullable<int> Bus_master
		{
			get
			{
				return this._bus_master;
			}
			set
			{
				this._bus_master = value;
				AddUsedField("bus_master");
			}
		}
		
		public System.Nullable<int> Sne_config
		{
			get
			{
				return this._sne_config;
			}
			set
			{
				this._sne_config = value;
				AddUsedField("sne_config");
			}
		}
		
		public System.Nullable<int> Simulation
		{
			get
			{
				return this._simulation;
			}
			set
			{
				this._simulation = value;
				AddUsedField("simulation");
			}
		}
		
		public System.Nullable<int> Load_option
		{
			get
			{
				return this._load_option;
			}
			set
			{
				this._load_option = value;
				AddUsedField("load_option");
			}
		}
		
		public System.Nullable<int> Load_status
		{
			get
			{
				return this._load_status;
			}
			set
			{
				this._load_status = value;
				AddUsedField("load_status");
			}
		}
		
		public System.Nullable<int> Boot_cnt
		{
			get
			{
				return this._boot_cnt;
			}
			set
			{
				this._boot_cnt = value;
				AddUsedField("boot_cnt");
			}
		}
		
		/// <summary>
		/// Boot_date and Down_date hold nullable DateTime values. A null is stored as given, and
		/// the column is still recorded as used.
		/// </summary>
		public System.Nullable<System.DateTime> Boot_date
		{
			get
			{
				return this._boot_date;
			}
			set
			{
				this._boot_date = value;
				AddUsedField("boot_date");
			}
		}
		
		public System.Nullable<System.DateTime> Down_date
		{
			get
			{
				return this._down_date;
			}
			set
			{
				this._down_date = value;
				AddUsedField("down_date");
			}
		}
		
		public System.Nullable<bool> Sim_method
		{
			get
			{
				return this._sim_method;
			}
			set
			{
				this._sim_method = value;
				AddUsedField("sim_method");
			}
		}
		
		public System.Nullable<int> Sne_conn_ref
		{
			get
			{
				return this._sne_conn_ref;
			}
			set
			{
				this._sne_conn_ref = value;
				AddUsedField("sne_conn_ref");
			}
		}
		
		/// <summary>
		/// Only the id appears in the text, and it is followed by a trailing comma and space. For
		/// Id = 7 the result is "DaoGcSneCtrl: id=7, ".
		/// </summary>
		public override string ToString()
		{
			return "DaoGcSneCtrl: id=" + _id + ", ";
		}
		
		/// <summary>
		/// _id is a plain int, so before any assignment it reads as 0 rather than null, and
		/// ToString shows that 0.
		/// </summary>
		private int _id;
		
		/// <summary>
		/// String fields such as _sne_name stay null until their setter runs.
		/// </summary>
		private string _sne_name;
		
		/// <summary>
		/// The explicit null initializers on the nullable fields give the same value these fields
		/// would have by default.
		/// </summary>
		private System.Nullable<int> _sne_type = null;
		
		private string _serial_number;
		
		private string _sne_version;
		
		private string _os_version;
		
		private System.Nullable<bool> _enable = null;
		
		private System.Nullable<int> _status = null;
		
		private System.Nullable<int> _bus_master = null;
		
		private System.Nullable<int> _sne_config = null;
		
		private System.Nullable<int> _simulation = null;
		
		private System.Nullable<int> _load_option = null;
		
		private System.Nullable<int> _load_status = null;
		
		private System.Nullable<int> _boot_cnt = null;
		
		private System.Nullable<System.DateTime> _boot_date = null;
		
		private System.Nullable<System.DateTime> _down_date = null;
		
		private System.Nullable<bool> _sim_method = null;
		
		private System.Nullable<int> _sne_conn_ref = null;
	}

}
#pragma warning restore 1591
