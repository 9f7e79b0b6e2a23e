using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// DAO for the GcSysRemAo table
	/// </summary>
	internal class DaoGcSysRemAo : DaoGcBase {
		/// <summary>
		/// Starts empty rather than null, so Hrdwr_id never returns null unless null is assigned.
		/// </summary>
		private string _hrdwr_id = "";
		/// <summary>
		/// Other fields start null, not at the defaults noted beside the properties, so an unset
		/// value reads as null.
		/// </summary>
		private int? _adhref = null;
		private int? _status = null;
		private bool? _exclusive = null;
		private int? _type = null;
		private int? _chanformat = null;
		private DateTime? _timestamp = null;
		private double? _fracfs_value = null;
		private int? _rawvalue = null;
		private bool? _rampable = null;
		private int? _datatype = null;
		private string _rem_hrdwr_id = null;
		private int? _rem_name = null;
		private string _linkref = null;

		/// <summary>
		/// Each setter records its lowercase column name through AddUsedField, so any assignment,
		/// even of null or an unchanged value, marks that column as used. Getters record nothing.
		/// </summary>
		public string Hrdwr_id { get { return _hrdwr_id; } set { _hrdwr_id = value; AddUsedField("hrdwr_id"); } }	// Key 0: Part of unique key 'PK_RemAO_hrdwr_id' Foreign Key to [GcSysRemHierarchy].[hrdwr_id]
		public int? Adhref { get { return _adhref; } set { _adhref = value; AddUsedField("adhref"); } }	// default: 0
		public int? Status { get { return _status; } set { _status = value; AddUsedField("status"); } }	// default: 0, accepted values: 0-255
		public bool? Exclusive { get { return _exclusive; } set { _exclusive = value; AddUsedField("exclusive"); } }	// default: 0
		public int? Type { get { return _type; } set { _type = value; AddUsedField("type"); } }	// default: 0
		public int? Chanformat { get { return _chanformat; } set { _chanformat = value; AddUsedField("chanformat"); } }	// default: 0
		public DateTime? Timestamp { get { return _timestamp; } set { _timestamp = value; AddUsedField("timestamp"); } }	// default: ""
		public double? Fracfs_value { get { return _fracfs_value; } set { _fracfs_value = value; AddUsedField("fracfs_value"); } }	// default: 0, accepted values: 0-10000
		public int? Rawvalue { get { return _rawvalue; } set { _rawvalue = value; AddUsedField("rawvalue"); } }	// default: 0
		/// <summary>
		/// Rampable has no counterpart in the analog input key, which has Scanenable and Scanrate
		/// instead.
		/// </summary>
		public bool? Rampable { get { return _rampable; } set { _rampable = value; AddUsedField("rampable"); } }	// default: 0
		public int? Datatype { get { return _datatype; } set { _datatype = value; AddUsedField("datatype"); } }	// default: 0
		public string Rem_hrdwr_id { get { return _rem_hrdwr_id; } set { _rem_hrdwr_id = value; AddUsedField("rem_hrdwr_id"); } }	// Part of unique key 'PK_RemAO_hrdwr_id' Foreign Key to [GcSysRemHierarchy].[hrdwr_id]
		public int? Rem_name { get { return _rem_name; } set { _rem_name = value; AddUsedField("rem_name"); } }	// Foreign Key to [GcSysRemHierarchy].[name]
		public string Linkref { get { return _linkref; } set { _linkref = value; AddUsedField("linkref"); } }	// Part of unique key 'PK_RemAO_hrdwr_id'

		/// <summary>
		/// Returns a string representation of the key fields. Used for diagnostic purposes.
		/// </summary>
		public override string ToString() { return "DaoGcSysRemAo: hrdwr_id="+_hrdwr_id+", "; }
	}
}
