// *-fileheader-do-not-touch-start 10.6.2011 11:54:18 - Begin of Header -- do not touch this line*


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Describes rows of two column sets that are tied together by an application id.
	/// DaoGcApplicationPrimaryKey collects selection criteria. Each of its write-only properties
	/// passes its own column name and the assigned value to AddProperty, inherited from
	/// SelectionKeyBase, so a caller builds a key by assigning only the columns it wants included.
	/// DaoGcAppPressctl holds one row. Each property stores its value in a private field, and its
	/// setter also passes the lowercase column name to AddUsedField, inherited from DaoGcBase, so
	/// the base class receives the name of every column that was assigned. The two classes do not
	/// call each other.
	/// </summary>
	internal class DaoGcApplicationPrimaryKey : SelectionKeyBase
	{
		/// <summary>
		/// Application_id is the only non-nullable numeric property in the key. Every other
		/// value-type column is nullable, so a caller can pass null for those but must give a
		/// concrete int here.
		/// </summary>
		public int Application_id
		{
			// The name string matches the property name exactly, with capital first letter.
			// DaoGcAppPressctl instead passes all-lowercase names to AddUsedField, so the two name
			// sets differ in case.
			set { AddProperty("Application_id", value); }
		}
		public string Application_name
		{
			set { AddProperty("Application_name", value); }
		}
		/// <summary>
		/// Because the setter always calls AddProperty, assigning null still adds an entry. How a
		/// null entry is treated when the key is used depends on AddProperty, not on this class.
		/// </summary>
		public int? Mode
		{
			set { AddProperty("Mode", value); }
		}
		public int? Sne_mode
		{
			set { AddProperty("Sne_mode", value); }
		}
		public int? Active_app
		{
			set { AddProperty("Active_app", value); }
		}
		public int? Active_sequence
		{
			set { AddProperty("Active_sequence", value); }
		}
		public int? Paused_app
		{
			set { AddProperty("Paused_app", value); }
		}
		public int? Paused_sequence
		{
			set { AddProperty("Paused_sequence", value); }
		}
		/// <summary>
		/// This is the only date-typed criterion in the key.
		/// </summary>
		public System.DateTime? Ezchrom_reload
		{
			set { AddProperty("Ezchrom_reload", value); }
		}
		public int? Curr_app
		{
			set { AddProperty("Curr_app", value); }
		}
		public int? Curr_seq
		{
			set { AddProperty("Curr_seq", value); }
		}
		public int? Curr_seq_pos
		{
			set { AddProperty("Curr_seq_pos", value); }
		}
		public int? Next_app
		{
			set { AddProperty("Next_app", value); }
		}
		public int? Next_seq
		{
			set { AddProperty("Next_seq", value); }
		}
		public int? Next_seq_pos
		{
			set { AddProperty("Next_seq_pos", value); }
		}
		public int? Int_app
		{
			set { AddProperty("Int_app", value); }
		}
		public int? Int_seq
		{
			set { AddProperty("Int_seq", value); }
		}
		public int? Int_seq_pos
		{
			set { AddProperty("Int_seq_pos", value); }
		}
		public int? Curr_stream_id
		{
			set { AddProperty("Curr_stream_id", value); }
		}
		public int? Cm_app
		{
			set { AddProperty("Cm_app", value); }
		}
		public int? Curr_method_id
		{
			set { AddProperty("Curr_method_id", value); }
		}
		/// <summary>
		/// These five clock and cycle criteria are doubles, unlike the int? scheduling columns
		/// above them.
		/// </summary>
		public double? Stream_purge_clock
		{
			set { AddProperty("Stream_purge_clock", value); }
		}
		public double? Waitclock
		{
			set { AddProperty("Waitclock", value); }
		}
		public double? Total_cycle
		{
			set { AddProperty("Total_cycle", value); }
		}
		public double? Injection_lag
		{
			set { AddProperty("Injection_lag", value); }
		}
		public double? Clock_time
		{
			set { AddProperty("Clock_time", value); }
		}
		public int? Curr_error
		{
			set { AddProperty("Curr_error", value); }
		}
		public int? Curr_warning
		{
			set { AddProperty("Curr_warning", value); }
		}
		public string Curr_error_type
		{
			set { AddProperty("Curr_error_type", value); }
		}
		/// <summary>
		/// Boolean criteria are bool?, so a caller can pass true, false or null, and the setter
		/// forwards each of the three unchanged.
		/// </summary>
		public bool? Manualcalrun
		{
			set { AddProperty("Manualcalrun", value); }
		}
		public bool? Autocal
		{
			set { AddProperty("Autocal", value); }
		}
		public int? Autocal_app
		{
			set { AddProperty("Autocal_app", value); }
		}
		public int? Autocal_seq
		{
			set { AddProperty("Autocal_seq", value); }
		}
		public int? Max_cal_reps
		{
			set { AddProperty("Max_cal_reps", value); }
		}
		public bool? Autoclear
		{
			set { AddProperty("Autoclear", value); }
		}
		public bool? Inservice
		{
			set { AddProperty("Inservice", value); }
		}
		public bool? Enable
		{
			set { AddProperty("Enable", value); }
		}
		public int? Master
		{
			set { AddProperty("Master", value); }
		}
		public bool? Sim_clock
		{
			set { AddProperty("Sim_clock", value); }
		}
		public int? Synch_sec
		{
			set { AddProperty("Synch_sec", value); }
		}
		public bool? Continuouscycle
		{
			set { AddProperty("Continuouscycle", value); }
		}
		public int? App_status
		{
			set { AddProperty("App_status", value); }
		}
		public string App_status_msg
		{
			set { AddProperty("App_status_msg", value); }
		}
		public int? Next_stream_id
		{
			set { AddProperty("Next_stream_id", value); }
		}
		public int? Cal_status
		{
			set { AddProperty("Cal_status", value); }
		}
		/// <summary>
		/// String criteria are reference types, so null is already possible here without a Nullable
		/// wrapper.
		/// </summary>
		public string Fault_do
		{
			set { AddProperty("Fault_do", value); }
		}
		public string Warning_do
		{
			set { AddProperty("Warning_do", value); }
		}
		public int? Application_type
		{
			set { AddProperty("Application_type", value); }
		}
		public bool? Streamstep_flag
		{
			set { AddProperty("Streamstep_flag", value); }
		}
		public int? Autoval_app
		{
			set { AddProperty("Autoval_app", value); }
		}
		public int? Autoval_seq
		{
			set { AddProperty("Autoval_seq", value); }
		}
		public int? Val_status
		{
			set { AddProperty("Val_status", value); }
		}
		public int? Rem_anlzref
		{
			set { AddProperty("Rem_anlzref", value); }
		}
		public int? Rem_master
		{
			set { AddProperty("Rem_master", value); }
		}
		public int? Masterslave_delay
		{
			set { AddProperty("Masterslave_delay", value); }
		}
		public int? Ms_waitclock
		{
			set { AddProperty("Ms_waitclock", value); }
		}
		public int? Ms_calval_wait
		{
			set { AddProperty("Ms_calval_wait", value); }
		}
		public bool? Enabletrt
		{
			// Each setter forwards the value on every assignment. Setting the same property twice
			// therefore calls AddProperty twice with the same name, and what happens to the
			// earlier value is decided by SelectionKeyBase.
			set { AddProperty("Enabletrt", value); }
		}
	}

	/// <summary>
	/// Represents one row as get/set properties over private fields. Reading a property never
	/// touches the base class. Only setters do, by reporting the column name, so the base learns
	/// which columns a caller or loader has assigned since construction.
	/// </summary>
	internal class DaoGcAppPressctl : DaoGcBase
	{
		/// <summary>
		/// As a plain int this field starts at 0. Until the setter runs, the getter returns 0 and
		/// no column name has been passed to AddUsedField.
		/// </summary>
		private int _application_id;
		public int Application_id
		{
			get
			{
				return _application_id;
			}
			set 
			{
				_application_id = value;
				// The name is reported after the field is stored, and on every assignment,
				// including one that writes the same value again.
				AddUsedField("application_id");
			}
		}

		/// <summary>
		/// Id is the second non-nullable int column and the other value shown by ToString.
		/// </summary>
		private int _id;
		public int Id
		{
			get
			{
				return _id;
			}
			set 
			{
				_id = value;
				AddUsedField("id");
			}
		}

		/// <summary>
		/// new System.Nullable&lt;int&gt;() is the null value. An unassigned Ezid therefore reads
		/// null rather than 0, so "never set" and "set to 0" can be told apart.
		/// </summary>
		private int? _ezid = new System.Nullable<int>();
		public int? Ezid
		{
			get
			{
				return _ezid;
			}
			set 
			{
				_ezid = value;
				AddUsedField("ezid");
			}
		}

		/// <summary>
		/// String fields have no initializer and start as null.
		/// </summary>
		private string _hrdwr_id;
		public string Hrdwr_id
		{
			get
			{
				return _hrdwr_id;
			}
			set 
			{
				_hrdwr_id = value;
				AddUsedField("hrdwr_id");
			}
		}

		private string _name;
		public string Name
		{
			get
			{
				return _name;
			}
			set 
			{
				_name = value;
				AddUsedField("name");
			}
		}

		private int? _type = new System.Nullable<int>();
		public int? Type
		{
			get
			{
				return _type;
			}
			set 
			{
				_type = value;
				AddUsedField("type");
			}
		}

		private string _ezname;
		public string Ezname
		{
			get
			{
				return _ezname;
			}
			set 
			{
				_ezname = value;
				AddUsedField("ezname");
			}
		}

		/// <summary>
		/// Meas is followed by Measapp and Measref, both int?. The class keeps these three as
		/// independent columns and does not check them against each other.
		/// </summary>
		private double? _meas = new System.Nullable<double>();
		public double? Meas
		{
			get
			{
				return _meas;
			}
			set 
			{
				_meas = value;
				AddUsedField("meas");
			}
		}

		private int? _measapp = new System.Nullable<int>();
		public int? Measapp
		{
			get
			{
				return _measapp;
			}
			set 
			{
				_measapp = value;
				AddUsedField("measapp");
			}
		}

		private int? _measref = new System.Nullable<int>();
		public int? Measref
		{
			get
			{
				return _measref;
			}
			set 
			{
				_measref = value;
				AddUsedField("measref");
			}
		}

		/// <summary>
		/// Status is stored as a raw int?. No range or set of allowed values is enforced here.
		/// </summary>
		private int? _status = new System.Nullable<int>();
		public int? Status
		{
			get
			{
				return _status;
			}
			set 
			{
				_status = value;
				AddUsedField("status");
			}
		}

		private int? _epctype = new System.Nullable<int>();
		public int? Epctype
		{
			get
			{
				return _epctype;
			}
			set 
			{
				_epctype = value;
				AddUsedField("epctype");
			}
		}

		private int? _unitstype = new System.Nullable<int>();
		public int? Unitstype
		{
			get
			{
				return _unitstype;
			}
			set 
			{
				_unitstype = value;
				AddUsedField("unitstype");
			}
		}

		/// <summary>
		/// Boolean columns are bool? initialised to null, so an unread or unassigned flag is null
		/// rather than false.
		/// </summary>
		private bool? _outofcontrol = new System.Nullable<bool>();
		public bool? Outofcontrol
		{
			get
			{
				return _outofcontrol;
			}
			set 
			{
				_outofcontrol = value;
				AddUsedField("outofcontrol");
			}
		}

		private int? _outdiapp = new System.Nullable<int>();
		public int? Outdiapp
		{
			get
			{
				return _outdiapp;
			}
			set 
			{
				_outdiapp = value;
				AddUsedField("outdiapp");
			}
		}

		private int? _outdiref = new System.Nullable<int>();
		public int? Outdiref
		{
			get
			{
				return _outdiref;
			}
			set 
			{
				_outdiref = value;
				AddUsedField("outdiref");
			}
		}

		/// <summary>
		/// Pwmenread and Pwmenwrite are separate columns. Setting one leaves the other unchanged.
		/// </summary>
		private bool? _pwmenread = new System.Nullable<bool>();
		public bool? Pwmenread
		{
			get
			{
				return _pwmenread;
			}
			set 
			{
				_pwmenread = value;
				AddUsedField("pwmenread");
			}
		}

		private bool? _pwmenwrite = new System.Nullable<bool>();
		public bool? Pwmenwrite
		{
			get
			{
				return _pwmenwrite;
			}
			set 
			{
				_pwmenwrite = value;
				AddUsedField("pwmenwrite");
			}
		}

		private int? _pwmendoapp = new System.Nullable<int>();
		public int? Pwmendoapp
		{
			get
			{
				return _pwmendoapp;
			}
			set 
			{
				_pwmendoapp = value;
				AddUsedField("pwmendoapp");
			}
		}

		private int? _pwmendoref = new System.Nullable<int>();
		public int? Pwmendoref
		{
			get
			{
				return _pwmendoref;
			}
			set 
			{
				_pwmendoref = value;
				AddUsedField("pwmendoref");
			}
		}

		/// <summary>
		/// The read and write values for set, dev and max are stored in separate columns with their
		/// own ao app/ref pairs. No code here copies a write value into the matching read value or
		/// the other way round.
		/// </summary>
		private double? _setread = new System.Nullable<double>();
		public double? Setread
		{
			get
			{
				return _setread;
			}
			set 
			{
				_setread = value;
				AddUsedField("setread");
			}
		}

		private double? _setwrite = new System.Nullable<double>();
		public double? Setwrite
		{
			get
			{
				return _setwrite;
			}
			set 
			{
				_setwrite = value;
				AddUsedField("setwrite");
			}
		}

		private int? _setaoapp = new System.Nullable<int>();
		public int? Setaoapp
		{
			get
			{
				return _setaoapp;
			}
			set 
			{
				_setaoapp = value;
				AddUsedField("setaoapp");
			}
		}

		private int? _setaoref = new System.Nullable<int>();
		public int? Setaoref
		{
			get
			{
				return _setaoref;
			}
			set 
			{
				_setaoref = value;
				AddUsedField("setaoref");
			}
		}

		private double? _devread = new System.Nullable<double>();
		public double? Devread
		{
			get
			{
				return _devread;
			}
			set 
			{
				_devread = value;
				AddUsedField("devread");
			}
		}

		private double? _devwrite = new System.Nullable<double>();
		public double? Devwrite
		{
			get
			{
				return _devwrite;
			}
			set 
			{
				_devwrite = value;
				AddUsedField("devwrite");
			}
		}

		private int? _devaoapp = new System.Nullable<int>();
		public int? Devaoapp
		{
			get
			{
				return _devaoapp;
			}
			set 
			{
				_devaoapp = value;
				AddUsedField("devaoapp");
			}
		}

		private int? _devaoref = new System.Nullable<int>();
		public int? Devaoref
		{
			get
			{
				return _devaoref;
			}
			set 
			{
				_devaoref = value;
				AddUsedField("devaoref");
			}
		}

		private double? _maxread = new System.Nullable<double>();
		public double? Maxread
		{
			get
			{
				return _maxread;
			}
			set 
			{
				_maxread = value;
				AddUsedField("maxread");
			}
		}

		private double? _maxwrite = new System.Nullable<double>();
		public double? Maxwrite
		{
			get
			{
				return _maxwrite;
			}
			set 
			{
				_maxwrite = value;
				AddUsedField("maxwrite");
			}
		}

		private int? _maxaoapp = new System.Nullable<int>();
		public int? Maxaoapp
		{
			get
			{
				return _maxaoapp;
			}
			set 
			{
				_maxaoapp = value;
				AddUsedField("maxaoapp");
			}
		}

		private int? _maxaoref = new System.Nullable<int>();
		public int? Maxaoref
		{
			get
			{
				return _maxaoref;
			}
			set 
			{
				_maxaoref = value;
				AddUsedField("maxaoref");
			}
		}

		/// <summary>
		/// Rampable and Equilibrate are independent nullable flags. Neither setter looks at any
		/// other field.
		/// </summary>
		private bool? _rampable = new System.Nullable<bool>();
		public bool? Rampable
		{
			get
			{
				return _rampable;
			}
			set 
			{
				_rampable = value;
				AddUsedField("rampable");
			}
		}

		private bool? _equilibrate = new System.Nullable<bool>();
		public bool? Equilibrate
		{
			get
			{
				return _equilibrate;
			}
			set 
			{
				_equilibrate = value;
				AddUsedField("equilibrate");
			}
		}

		private int? _sne_master = new System.Nullable<int>();
		public int? Sne_master
		{
			get
			{
				return _sne_master;
			}
			set 
			{
				_sne_master = value;
				AddUsedField("sne_master");
			}
		}

		/// <summary>
		/// Devicemin and Devicemax are stored as given. Nothing here requires Devicemin to be less
		/// than or equal to Devicemax or rejects a null bound.
		/// </summary>
		private double? _devicemin = new System.Nullable<double>();
		public double? Devicemin
		{
			get
			{
				return _devicemin;
			}
			set 
			{
				_devicemin = value;
				AddUsedField("devicemin");
			}
		}

		private double? _devicemax = new System.Nullable<double>();
		public double? Devicemax
		{
			get
			{
				return _devicemax;
			}
			set 
			{
				_devicemax = value;
				AddUsedField("devicemax");
			}
		}

		/// <summary>
		/// Maxwait is an int?, while Waitdelta is a double?, so the two columns accept different
		/// numeric types.
		/// </summary>
		private int? _maxwait = new System.Nullable<int>();
		public int? Maxwait
		{
			get
			{
				return _maxwait;
			}
			set 
			{
				_maxwait = value;
				AddUsedField("maxwait");
			}
		}

		private double? _waitdelta = new System.Nullable<double>();
		public double? Waitdelta
		{
			get
			{
				return _waitdelta;
			}
			set 
			{
				_waitdelta = value;
				AddUsedField("waitdelta");
			}
		}

		/// <summary>
		/// Targetai, Dev and Pwm each come with their own ai app and ref pair of int? columns, set
		/// and recorded one by one like the rest.
		/// </summary>
		private double? _targetai = new System.Nullable<double>();
		public double? Targetai
		{
			get
			{
				return _targetai;
			}
			set 
			{
				_targetai = value;
				AddUsedField("targetai");
			}
		}

		private int? _targetaiapp = new System.Nullable<int>();
		public int? Targetaiapp
		{
			get
			{
				return _targetaiapp;
			}
			set 
			{
				_targetaiapp = value;
				AddUsedField("targetaiapp");
			}
		}

		private int? _targetairef = new System.Nullable<int>();
		public int? Targetairef
		{
			get
			{
				return _targetairef;
			}
			set 
			{
				_targetairef = value;
				AddUsedField("targetairef");
			}
		}

		private double? _dev = new System.Nullable<double>();
		public double? Dev
		{
			get
			{
				return _dev;
			}
			set 
			{
				_dev = value;
				AddUsedField("dev");
			}
		}

		private int? _devaiapp = new System.Nullable<int>();
		public int? Devaiapp
		{
			get
			{
				return _devaiapp;
			}
			set 
			{
				_devaiapp = value;
				AddUsedField("devaiapp");
			}
		}

		private int? _devairef = new System.Nullable<int>();
		public int? Devairef
		{
			get
			{
				return _devairef;
			}
			set 
			{
				_devairef = value;
				AddUsedField("devairef");
			}
		}

		private double? _pwm = new System.Nullable<double>();
		public double? Pwm
		{
			get
			{
				return _pwm;
			}
			set 
			{
				_pwm = value;
				AddUsedField("pwm");
			}
		}

		private int? _pwmaiapp = new System.Nullable<int>();
		public int? Pwmaiapp
		{
			get
			{
				return _pwmaiapp;
			}
			set 
			{
				_pwmaiapp = value;
				AddUsedField("pwmaiapp");
			}
		}

		private int? _pwmairef = new System.Nullable<int>();
		public int? Pwmairef
		{
			get
			{
				return _pwmairef;
			}
			set 
			{
				_pwmairef = value;
				// This is the last setter. Every column in the class follows the same
				// store-then-AddUsedField pattern, so a new column added here needs both steps to
				// be reported to the base.
				AddUsedField("pwmairef");
			}
		}

		/// <summary>
		/// The text shows only the two non-nullable key fields and ignores every other column and
		/// whether any field was assigned.
		/// </summary>
		public override string ToString()
		{
			// For Application_id = 3 and Id = 7 this returns "DaoGcAppPressctl: application_id=3,
			// id=7, ", ending with a comma and a space. For a fresh instance it shows 0 for both,
			// because the int fields start at 0.
			return "DaoGcAppPressctl: "
				+ "application_id=" + _application_id.ToString() + ", "
				+ "id=" + _id.ToString() + ", "
				;		}
	}

	// *-fileheader-do-not-touch-end 10.6.2011 11:54:18 - End of Header - do not touch this line*
}
