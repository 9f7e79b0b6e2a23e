/*
 * Holds one record's values in mutable properties, each backed by a private field. Every setter
 * stores its value, then calls AddUsedField from DaoGcBase with the lowercase column name, so the
 * object notes which columns a caller has assigned. Reading a property notes nothing. A field
 * never set keeps its initial value: an empty string for the hardware id and null for all the
 * others.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities.Generated;
using Siemens.MelveTra.DBAccess.Core;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	internal class DaoGcSysRemDo: DaoGcBase
	{
		#region Attributes

		#region hrdwr_id

		/// <summary>
		/// Starts as an empty string rather than null, so reading Hrdwr_id before any assignment
		/// yields "", while Rem_hrdwr_id and Linkref yield null.
		/// </summary>
		private String _hrdwr_id = "";
		public String Hrdwr_id
		{
			get
			{
				return _hrdwr_id;
			}
			set
			{
				// The field is assigned before AddUsedField is called. The column is noted on
				// every assignment, including null, the empty string or a repeat of the current
				// value.
				_hrdwr_id = value;

				AddUsedField("hrdwr_id");
			}
		}

		#endregion

		#region adhref

		private Nullable<Int32> _adhref = null;
		public Nullable<Int32> Adhref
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

		#endregion

		#region status

		private Nullable<Int32> _status = null;
		public Nullable<Int32> Status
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

		#endregion

		#region exclusive

		private Nullable<Boolean> _exclusive = null;
		public Nullable<Boolean> Exclusive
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

		#endregion

		#region type

		private Nullable<Int32> _type = null;
		public Nullable<Int32> Type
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

		#endregion

		#region chanformat

		private Nullable<Int32> _chanformat = null;
		public Nullable<Int32> Chanformat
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

		#endregion

		#region timestamp

		private Nullable<System.DateTime> _timestamp = null;
		public Nullable<System.DateTime> Timestamp
		{
			get
			{
				return _timestamp;
			}
			set
			{
				_timestamp = value;

				AddUsedField("timestamp");
			}
		}

		#endregion

		#region value

		private Nullable<Boolean> _value = null;
		public Nullable<Boolean> Value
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

		#endregion

		#region pulse_duration

		/// <summary>
		/// Pulse_duration, Pulse_polarity_neg and Dotimerref exist only on this class, not on
		/// DaoGcSysRemDiPrimaryKey.
		/// </summary>
		private Nullable<Int32> _pulse_duration = null;
		public Nullable<Int32> Pulse_duration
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

		#endregion

		#region pulse_polarity_neg

		private Nullable<Int32> _pulse_polarity_neg = null;
		public Nullable<Int32> Pulse_polarity_neg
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

		#endregion

		#region dotimerref

		private Nullable<Int32> _dotimerref = null;
		public Nullable<Int32> Dotimerref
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

		#endregion

		#region scanrate

		private Nullable<Int32> _scanrate = null;
		public Nullable<Int32> Scanrate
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

		#endregion

		#region rem_hrdwr_id

		private String _rem_hrdwr_id = null;
		public String Rem_hrdwr_id
		{
			get
			{
				return _rem_hrdwr_id;
			}
			set
			{
				_rem_hrdwr_id = value;

				AddUsedField("rem_hrdwr_id");
			}
		}

		#endregion

		#region rem_name

		private Nullable<Int32> _rem_name = null;
		public Nullable<Int32> Rem_name
		{
			get
			{
				return _rem_name;
			}
			set
			{
				_rem_name = value;

				AddUsedField("rem_name");
			}
		}

		#endregion

		#region linkref

		private String _linkref = null;
		public String Linkref
		{
			get
			{
				return _linkref;
			}
			set
			{
				_linkref = value;

				AddUsedField("linkref");
			}
		}

		#endregion

		#region ToString()

		/// <summary>
		/// Build a description of this object for debugging purpose.
		/// </summary>
        /// <returns>Description</returns>
		public override String ToString()
		{
            // Only the hardware id is included, followed by a trailing comma and space. For a
            // fresh object the result is "DaoGcSysRemDo: hrdwr_id=, ".
            return "DaoGcSysRemDo: " + "hrdwr_id=" + _hrdwr_id + ", " ;
		}

		#endregion

		#endregion
	}
}
