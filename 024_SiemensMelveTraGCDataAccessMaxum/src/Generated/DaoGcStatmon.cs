using System;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
	/// <summary>
	/// Data Access Object class for table "gc_statmon".
	/// </summary>
	internal class DaoGcStatmon : DaoGcBase {
		/// <summary>
		/// Id is not nullable, so before it is set the getter returns 0, which cannot be told apart
		/// from a stored id of 0.
		/// </summary>
		private Int32 _id;
		/// <summary>
		/// Every nullable field starts as null, so these getters alone cannot tell a value never
		/// set from one set to null.
		/// </summary>
		private Nullable<Int32> _status_option = null;
		private Nullable<Int32> _streamapp = null;
		private Nullable<Int32> _streamref = null;
		private String _sourcekey;
		private Nullable<Int32> _sourceattribute = null;
		private String _name;
		private Nullable<Double> _current_value = null;
		/// <summary>
		/// The DateTime is kept exactly as given, Kind included; no time zone conversion happens in
		/// this class.
		/// </summary>
		private Nullable<DateTime> _current_time = null;
		private Nullable<Int32> _current_status = null;
		private Nullable<Int32> _scan_option = null;
		private Nullable<Int32> _action = null;
		private Nullable<Int32> _max_values = null;
		private Byte[] _binvalues;
		private Byte[] _bintimes;
		private Byte[] _binstatus;
		private Nullable<Int32> _counter = null;
		private Nullable<Int32> _num_values = null;
		private Nullable<Double> _mean = null;
		private Nullable<Double> _stdev = null;
		private Nullable<Double> _rangehi = null;
		private Nullable<Double> _rangelo = null;
		private String _report;
		private Nullable<Int32> _paramoffset = null;
		
		
		/// <summary>
		/// Gets or sets value of column "id".
		/// </summary>
		public Int32 Id {
			get {
				return _id;
			}
			set {
				// Each setter stores the value first and then records the column with
				// AddUsedField. The name passed is the lower-case column text, not the property
				// name the key class uses.
				_id = value;
				// This is called on every assignment, even when the value is unchanged or null.
				this.AddUsedField("id");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "status_option".
		/// </summary>
		public Nullable<Int32> Status_option {
			get {
				return _status_option;
			}
			set {
				_status_option = value;
				this.AddUsedField("status_option");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "streamapp".
		/// </summary>
		public Nullable<Int32> Streamapp {
			get {
				return _streamapp;
			}
			set {
				_streamapp = value;
				this.AddUsedField("streamapp");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "streamref".
		/// </summary>
		public Nullable<Int32> Streamref {
			get {
				return _streamref;
			}
			set {
				_streamref = value;
				this.AddUsedField("streamref");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "sourcekey".
		/// </summary>
		public String Sourcekey {
			get {
				return _sourcekey;
			}
			set {
				_sourcekey = value;
				this.AddUsedField("sourcekey");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "sourceattribute".
		/// </summary>
		public Nullable<Int32> Sourceattribute {
			get {
				return _sourceattribute;
			}
			set {
				_sourceattribute = value;
				this.AddUsedField("sourceattribute");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "name".
		/// </summary>
		public String Name {
			get {
				return _name;
			}
			set {
				_name = value;
				this.AddUsedField("name");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "current_value".
		/// </summary>
		public Nullable<Double> Current_value {
			get {
				return _current_value;
			}
			set {
				_current_value = value;
				this.AddUsedField("current_value");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "current_time".
		/// </summary>
		public Nullable<DateTime> Current_time {
			get {
				return _current_time;
			}
			set {
				_current_time = value;
				this.AddUsedField("current_time");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "current_status".
		/// </summary>
		public Nullable<Int32> Current_status {
			get {
				return _current_status;
			}
			set {
				_current_status = value;
				this.AddUsedField("current_status");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "scan_option".
		/// </summary>
		public Nullable<Int32> Scan_option {
			get {
				return _scan_option;
			}
			set {
				_scan_option = value;
				this.AddUsedField("scan_option");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "action".
		/// </summary>
		public Nullable<Int32> Action {
			get {
				return _action;
			}
			set {
				_action = value;
				this.AddUsedField("action");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "max_values".
		/// </summary>
		public Nullable<Int32> Max_values {
			get {
				return _max_values;
			}
			set {
				_max_values = value;
				this.AddUsedField("max_values");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "binvalues".
		/// </summary>
		public Byte[] Binvalues {
			// The same array is returned, so a caller that changes its contents alters this
			// object's data without AddUsedField being called.
			get {
				return _binvalues;
			}
			set {
				// The array is held by reference, so later changes the caller makes to it also
				// show up here.
				_binvalues = value;
				this.AddUsedField("binvalues");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "bintimes".
		/// </summary>
		public Byte[] Bintimes {
			get {
				return _bintimes;
			}
			set {
				_bintimes = value;
				this.AddUsedField("bintimes");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "binstatus".
		/// </summary>
		public Byte[] Binstatus {
			get {
				return _binstatus;
			}
			set {
				_binstatus = value;
				this.AddUsedField("binstatus");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "counter".
		/// </summary>
		public Nullable<Int32> Counter {
			get {
				return _counter;
			}
			set {
				_counter = value;
				this.AddUsedField("counter");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "num_values".
		/// </summary>
		public Nullable<Int32> Num_values {
			get {
				return _num_values;
			}
			set {
				_num_values = value;
				this.AddUsedField("num_values");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "mean".
		/// </summary>
		public Nullable<Double> Mean {
			get {
				return _mean;
			}
			set {
				_mean = value;
				this.AddUsedField("mean");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "stdev".
		/// </summary>
		public Nullable<Double> Stdev {
			get {
				return _stdev;
			}
			set {
				_stdev = value;
				this.AddUsedField("stdev");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "rangehi".
		/// </summary>
		public Nullable<Double> Rangehi {
			get {
				return _rangehi;
			}
			set {
				_rangehi = value;
				this.AddUsedField("rangehi");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "rangelo".
		/// </summary>
		public Nullable<Double> Rangelo {
			get {
				return _rangelo;
			}
			set {
				_rangelo = value;
				this.AddUsedField("rangelo");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "report".
		/// </summary>
		public String Report {
			get {
				return _report;
			}
			set {
				_report = value;
				this.AddUsedField("report");
			}
		}
		
		/// <summary>
		/// Gets or sets value of column "paramoffset".
		/// </summary>
		public Nullable<Int32> Paramoffset {
			get {
				return _paramoffset;
			}
			set {
				_paramoffset = value;
				this.AddUsedField("paramoffset");
			}
		}
		
		/// <summary>
		/// Only the id appears in the text, and an id never set shows as 0.
		/// </summary>
		public override String ToString() {
			return ("DaoGcStatmon: id=" + _id.ToString() + ", ");
		}
	}
}
