using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Structure to use for query fields selection
	/// </summary>
	internal class DaoGcSysAdhDiPrimaryKey : SelectionKeyBase
	{
		/// <summary>
		///  property  for table column "hrdwr_id". Allows NULL. 
		/// </summary>
		public string Hrdwr_id
		{
			// The key exposes setters only. Each assignment passes the value to AddProperty under
			// the property's own capitalised name, not the lowercase column name used by the
			// entity below.
			set { AddProperty("Hrdwr_id", value); }
		}

		/// <summary>
		///  property  for table column "adhref". Allows NULL. 
		/// </summary>
		public int? Adhref
		{
			// Assigning null still calls AddProperty, so a key property set to null is passed on
			// like any other value.
			set { AddProperty("Adhref", value); }
		}

		/// <summary>
		///  property  for table column "status". Allows NULL. 
		/// </summary>
		public int? Status
		{
			set { AddProperty("Status", value); }
		}

		/// <summary>
		///  property  for table column "exclusive". Allows NULL. 
		/// </summary>
		public bool? Exclusive
		{
			set { AddProperty("Exclusive", value); }
		}

		/// <summary>
		///  property  for table column "type". Allows NULL. 
		/// </summary>
		public int? Type
		{
			set { AddProperty("Type", value); }
		}

		/// <summary>
		///  property  for table column "chanformat". Allows NULL. 
		/// </summary>
		public int? Chanformat
		{
			set { AddProperty("Chanformat", value); }
		}

		/// <summary>
		///  property  for table column "value". Allows NULL. 
		/// </summary>
		public bool? Value
		{
			set { AddProperty("Value", value); }
		}

		/// <summary>
		///  property  for table column "scanenable". Allows NULL. 
		/// </summary>
		public bool? Scanenable
		{
			set { AddProperty("Scanenable", value); }
		}

		/// <summary>
		///  property  for table column "scanrate". Allows NULL. 
		/// </summary>
		public int? Scanrate
		{
			set { AddProperty("Scanrate", value); }
		}

		/// <summary>
		///  property  for table column "loop". Allows NULL. 
		/// </summary>
		public int? Loop
		{
			set { AddProperty("Loop", value); }
		}

		/// <summary>
		///  property  for table column "unit". Allows NULL. 
		/// </summary>
		public int? Unit
		{
			set { AddProperty("Unit", value); }
		}

		/// <summary>
		///  property  for table column "slot". Allows NULL. 
		/// </summary>
		public int? Slot
		{
			set { AddProperty("Slot", value); }
		}

		/// <summary>
		///  property  for table column "channel". Allows NULL. 
		/// </summary>
		public int? Channel
		{
			set { AddProperty("Channel", value); }
		}

		/// <summary>
		///  property  for table column "pollTimer". Allows NULL. 
		/// </summary>
		public int? Polltimer
		{
			// Scanenable and Polltimer exist only on this key. The entity class below has no
			// matching properties.
			set { AddProperty("Polltimer", value); }
		}

	}

	/// <summary>
	/// Object of type DaoGcSysAdhDo
	/// represent an entity of GcSysAdhDo stored in table AdhDo. 
	/// </summary>
	internal class DaoGcSysAdhDo : DaoGcBase
	{

		#region Properties
		/// <summary>
		///  property  for table column "hrdwr_id". Allows NULL.
		/// </summary>
		public string Hrdwr_id
		{
			get { return _hrdwr_id; }
			set
			{
				// A value assigned directly to the backing field is never recorded by
				// AddUsedField. Only assignments through this property mark the column as changed.
				_hrdwr_id = value;
				// The string passed here must match the database column name exactly, including
				// case, because it is the only link between this property and its column.
				AddUsedField("hrdwr_id");				
			}
		}

		/// <summary>
		///  property  for table column "adhref". Allows NULL.
		/// </summary>
		public int? Adhref
		{
			get { return _adhref; }
			set
			{
				_adhref = value;
				AddUsedField("adhref");				
			}
		}

		/// <summary>
		///  property  for table column "status". Allows NULL.
		/// </summary>
		public int? Status
		{
			get { return _status; }
			set
			{
				_status = value;
				AddUsedField("status");				
			}
		}

		/// <summary>
		///  property  for table column "exclusive". Allows NULL.
		/// </summary>
		public bool? Exclusive
		{
			get { return _exclusive; }
			set
			{
				_exclusive = value;
				AddUsedField("exclusive");				
			}
		}

		/// <summary>
		///  property  for table column "type". Allows NULL.
		/// </summary>
		public int? Type
		{
			get { return _type; }
			set
			{
				_type = value;
				AddUsedField("type");				
			}
		}

		/// <summary>
		///  property  for table column "chanformat". Allows NULL.
		/// </summary>
		public int? Chanformat
		{
			get { return _chanformat; }
			set
			{
				_chanformat = value;
				AddUsedField("chanformat");				
			}
		}

		/// <summary>
		///  property  for table column "value". Allows NULL.
		/// </summary>
		public bool? Value
		{
			get { return _value; }
			set
			{
				_value = value;
				AddUsedField("value");				
			}
		}

		/// <summary>
		///  property  for table column "pulse_duration". Allows NULL.
		/// </summary>
		public int? Pulse_duration
		{
			get { return _pulse_duration; }
			set
			{
				// Pulse_duration, Pulse_polarity_neg and Dotimerref are plain integers. Any range
				// check on them has to happen elsewhere, because these setters accept every value.
				_pulse_duration = value;
				AddUsedField("pulse_duration");				
			}
		}

		/// <summary>
		///  property  for table column "pulse_polarity_neg". Allows NULL.
		/// </summary>
		public int? Pulse_polarity_neg
		{
			get { return _pulse_polarity_neg; }
			set
			{
				_pulse_polarity_neg = value;
				AddUsedField("pulse_polarity_neg");				
			}
		}

		/// <summary>
		///  property  for table column "dotimerref". Allows NULL.
		/// </summary>
		public int? Dotimerref
		{
			get { return _dotimerref; }
			set
			{
				_dotimerref = value;
				AddUsedField("dotimerref");				
			}
		}

		/// <summary>
		///  property  for table column "use_failsafe". Allows NULL.
		/// </summary>
		public bool? Use_failsafe
		{
			get { return _use_failsafe; }
			set
			{
				// Use_failsafe and Failsafe_value are recorded independently. Setting one does not
				// mark the other as used.
				_use_failsafe = value;
				AddUsedField("use_failsafe");				
			}
		}

		/// <summary>
		///  property  for table column "failsafe_value". Allows NULL.
		/// </summary>
		public bool? Failsafe_value
		{
			get { return _failsafe_value; }
			set
			{
				_failsafe_value = value;
				AddUsedField("failsafe_value");				
			}
		}

		/// <summary>
		///  property  for table column "scanrate". Allows NULL.
		/// </summary>
		public int? Scanrate
		{
			get { return _scanrate; }
			set
			{
				_scanrate = value;
				AddUsedField("scanrate");				
			}
		}

		/// <summary>
		///  property  for table column "unit". Allows NULL.
		/// </summary>
		public int? Unit
		{
			get { return _unit; }
			set
			{
				_unit = value;
				AddUsedField("unit");				
			}
		}

		/// <summary>
		///  property  for table column "loop". Allows NULL.
		/// </summary>
		public int? Loop
		{
			get { return _loop; }
			set
			{
				_loop = value;
				AddUsedField("loop");				
			}
		}

		/// <summary>
		///  property  for table column "slot". Allows NULL.
		/// </summary>
		public int? Slot
		{
			get { return _slot; }
			set
			{
				_slot = value;
				AddUsedField("slot");				
			}
		}

		/// <summary>
		///  property  for table column "channel". Allows NULL.
		/// </summary>
		public int? Channel
		{
			get { return _channel; }
			set
			{
				_channel = value;
				AddUsedField("channel");				
			}
		}
		/// <summary>
		/// This field starts as an empty string rather than null, so ToString on a newly created
		/// object has a string to convert. Every other field starts as null, meaning the column has
		/// no value until it is set or loaded.
		/// </summary>
		private string _hrdwr_id = string.Empty;
		private int? _adhref = null;
		private int? _status = null;
		private bool? _exclusive = null;
		private int? _type = null;
		private int? _chanformat = null;
		private bool? _value = null;
		private int? _pulse_duration = null;
		private int? _pulse_polarity_neg = null;
		private int? _dotimerref = null;
		private bool? _use_failsafe = null;
		private bool? _failsafe_value = null;
		private int? _scanrate = null;
		private int? _unit = null;
		private int? _loop = null;
		private int? _slot = null;
		private int? _channel = null;
		#endregion Properties


		public override string ToString()
		{
			// Only hrdwr_id appears in the text, and it is followed by a trailing ", ". Two
			// objects with the same hrdwr_id therefore print identically.
			return "DaoGcSysAdhDo: hrdwr_id=" + this._hrdwr_id.ToString() + ", ";
		}
	}

}
