using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// This class is used to map data coming from a query to the EFO_IOD_MXGATEWAY table
	/// </summary>
	internal class DaoGcSysSneDo : DaoGcBase
	{
		#region Properties
		/// <summary>
		/// This is the only field that starts as an empty string and not null. A Hrdwr_id that has
		/// never been set therefore reads as empty, while Module_id reads as null.
		/// </summary>
		private string _hrdwr_id = "";

		/// <summary>
		/// Gets and sets the Hrdwr_Id property which represents the Hrdwr_ID attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public string Hrdwr_id
		{
			get
			{
				return _hrdwr_id;
			}
			set 
			{
				// The setter stores the value first and then records the field name. Any
				// assignment marks the field as used, even when the value is null or the same as
				// the current one.
				_hrdwr_id = value;
				// The name passed to AddUsedField is lower case, unlike the mixed case column
				// names in the summaries. If a column is renamed, this string has to change along
				// with it.
				AddUsedField("hrdwr_id");
			}
		}

		private int? _adhref = null;

		/// <summary>
		/// Gets and sets the Adhref property which represents the Adhref attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public int? Adhref
		{
			get
			{
				return _adhref;
			}
			set 
			{
				_adhref = value;
				AddUsedField("adhref");
			}
		}

		private int? _status = null;

		/// <summary>
		/// Gets and sets the Status property which represents the Status attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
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

		private bool? _exclusive = null;

		/// <summary>
		/// Gets and sets the Exclusive property which represents the Exclusive attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public bool? Exclusive
		{
			get
			{
				return _exclusive;
			}
			set 
			{
				_exclusive = value;
				AddUsedField("exclusive");
			}
		}

		private int? _type = null;

		/// <summary>
		/// Gets and sets the Type property which represents the Type attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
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

		private int? _chanformat = null;

		/// <summary>
		/// Gets and sets the Chanformat property which represents the Chanformat attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public int? Chanformat
		{
			get
			{
				return _chanformat;
			}
			set 
			{
				_chanformat = value;
				AddUsedField("chanformat");
			}
		}

		/// <summary>
		/// Value, Exclusive, Use_failsafe and Failsafe_value are bool?, so null is kept apart from
		/// false. A field that was never assigned also reads as null, but AddUsedField has not been
		/// called for it.
		/// </summary>
		private bool? _value = null;

		/// <summary>
		/// Gets and sets the Value property which represents the Value attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public bool? Value
		{
			get
			{
				return _value;
			}
			set 
			{
				_value = value;
				AddUsedField("value");
			}
		}

		private int? _pulse_duration = null;

		/// <summary>
		/// Gets and sets the Pulse_duration property which represents the Pulse_Duration attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public int? Pulse_duration
		{
			get
			{
				return _pulse_duration;
			}
			set 
			{
				_pulse_duration = value;
				AddUsedField("pulse_duration");
			}
		}

		/// <summary>
		/// Pulse_polarity_neg is an int? here, even though its name reads like a flag.
		/// </summary>
		private int? _pulse_polarity_neg = null;

		/// <summary>
		/// Gets and sets the Pulse_polarity_neg property which represents the Pulse_Polarity_Neg attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public int? Pulse_polarity_neg
		{
			get
			{
				return _pulse_polarity_neg;
			}
			set 
			{
				_pulse_polarity_neg = value;
				AddUsedField("pulse_polarity_neg");
			}
		}

		private int? _dotimerref = null;

		/// <summary>
		/// Gets and sets the Dotimerref property which represents the Dotimerref attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public int? Dotimerref
		{
			get
			{
				return _dotimerref;
			}
			set 
			{
				_dotimerref = value;
				AddUsedField("dotimerref");
			}
		}

		/// <summary>
		/// The property name is shorter than the column it maps to, Use_Failsafe_State. The
		/// used-field name follows the property name, not the column.
		/// </summary>
		private bool? _use_failsafe = null;

		/// <summary>
		/// Gets and sets the Use_failsafe property which represents the Use_Failsafe_State attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public bool? Use_failsafe
		{
			get
			{
				return _use_failsafe;
			}
			set 
			{
				_use_failsafe = value;
				AddUsedField("use_failsafe");
			}
		}

		/// <summary>
		/// This property maps to the Failsafe_State_Value column and records "failsafe_value" as
		/// its used field.
		/// </summary>
		private bool? _failsafe_value = null;

		/// <summary>
		/// Gets and sets the Failsafe_value property which represents the Failsafe_State_Value attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public bool? Failsafe_value
		{
			get
			{
				return _failsafe_value;
			}
			set 
			{
				_failsafe_value = value;
				AddUsedField("failsafe_value");
			}
		}

		private int? _scanrate = null;

		/// <summary>
		/// Gets and sets the Scanrate property which represents the Scanrate attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public int? Scanrate
		{
			get
			{
				return _scanrate;
			}
			set 
			{
				_scanrate = value;
				AddUsedField("scanrate");
			}
		}

		/// <summary>
		/// This field starts as null, unlike _hrdwr_id.
		/// </summary>
		private string _module_id = null;

		/// <summary>
		/// Gets and sets the Module_id property which represents the Module_ID attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public string Module_id
		{
			get
			{
				return _module_id;
			}
			set 
			{
				_module_id = value;
				AddUsedField("module_id");
			}
		}

		private int? _channel = null;

		/// <summary>
		/// Gets and sets the Channel property which represents the Channel attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public int? Channel
		{
			get
			{
				return _channel;
			}
			set 
			{
				_channel = value;
				AddUsedField("channel");
			}
		}

		private int? _pic_id = null;

		/// <summary>
		/// Gets and sets the Pic_id property which represents the Pic_Id attribute of the EFO_IOD_MXGATEWAY table
		/// </summary>
		public int? Pic_id
		{
			get
			{
				return _pic_id;
			}
			set 
			{
				_pic_id = value;
				AddUsedField("pic_id");
			}
		}

		#endregion //Properties

		/// <summary>
		/// Returns a string containing all the fields and values for this object
		/// </summary>
		public override string ToString()
		{
			// Only hrdwr_id is written out, and the text ends with ", ". If Hrdwr_id was set to
			// null, concatenation treats it as an empty string, so the output is "DaoGcSysSneDo:
			// hrdwr_id=, ".
			return "DaoGcSysSneDo: hrdwr_id=" + _hrdwr_id + ", " ;
		}
	}
}
