/*
 * Holds one row of column values in private fields behind public get/set properties. Every setter
 * stores its value and then calls AddUsedField with the lower-case column name, so the base class
 * is told which columns a caller assigned. All fields start as null except the hrdwr_id string,
 * which starts empty. Reading a property that was never set therefore gives null, or "" for
 * Hrdwr_id. ToString reports only the hrdwr_id column.
 */
using System;
using System.Linq;
using System.Text;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
	internal class DaoGcSysDviAi: DaoGcBase {

		/// <summary>
		/// Starts as an empty string rather than null, which ToString relies on when it calls
		/// _hrdwr_id.ToString() on a fresh object.
		/// </summary>
		private String _hrdwr_id = "";

		public String Hrdwr_id {
			get {
				return this._hrdwr_id;
			}
			set {
				this._hrdwr_id = value;
				// Each assignment calls AddUsedField, even when the value is empty or unchanged.
				// Setting Hrdwr_id twice therefore calls it twice with "hrdwr_id".
				this.AddUsedField("hrdwr_id");
			}
		}

		private System.Nullable<int> _adhref = null;

		public System.Nullable<int> Adhref {
			get {
				return this._adhref;
			}
			set {
				this._adhref = value;
				this.AddUsedField("adhref");
			}
		}

		private System.Nullable<int> _status = null;

		public System.Nullable<int> Status {
			get {
				return this._status;
			}
			set {
				this._status = value;
				this.AddUsedField("status");
			}
		}

		private System.Nullable<bool> _exclusive = null;

		public System.Nullable<bool> Exclusive {
			get {
				return this._exclusive;
			}
			set {
				this._exclusive = value;
				this.AddUsedField("exclusive");
			}
		}

		private System.Nullable<int> _type = null;

		public System.Nullable<int> Type {
			get {
				return this._type;
			}
			set {
				this._type = value;
				this.AddUsedField("type");
			}
		}

		private System.Nullable<int> _chanformat = null;

		public System.Nullable<int> Chanformat {
			get {
				return this._chanformat;
			}
			set {
				this._chanformat = value;
				this.AddUsedField("chanformat");
			}
		}

		private System.Nullable<DateTime> _timestamp = null;

		public System.Nullable<DateTime> Timestamp {
			get {
				return this._timestamp;
			}
			set {
				this._timestamp = value;
				this.AddUsedField("timestamp");
			}
		}

		/// <summary>
		/// Fracfs_value is the only floating-point column in this class. Every other numeric column
		/// is a nullable int.
		/// </summary>
		private System.Nullable<double> _fracfs_value = null;

		public System.Nullable<double> Fracfs_value {
			get {
				return this._fracfs_value;
			}
			set {
				this._fracfs_value = value;
				this.AddUsedField("fracfs_value");
			}
		}

		private System.Nullable<int> _rawvalue = null;

		public System.Nullable<int> Rawvalue {
			get {
				return this._rawvalue;
			}
			set {
				this._rawvalue = value;
				this.AddUsedField("rawvalue");
			}
		}

		private System.Nullable<int> _datatype = null;

		public System.Nullable<int> Datatype {
			get {
				return this._datatype;
			}
			set {
				this._datatype = value;
				this.AddUsedField("datatype");
			}
		}

		private System.Nullable<bool> _scanenable = null;

		public System.Nullable<bool> Scanenable {
			get {
				return this._scanenable;
			}
			set {
				this._scanenable = value;
				this.AddUsedField("scanenable");
			}
		}

		private System.Nullable<int> _scanrate = null;

		public System.Nullable<int> Scanrate {
			get {
				return this._scanrate;
			}
			set {
				this._scanrate = value;
				this.AddUsedField("scanrate");
			}
		}

		private System.Nullable<int> _dvi_id = null;

		public System.Nullable<int> Dvi_id {
			get {
				return this._dvi_id;
			}
			set {
				this._dvi_id = value;
				this.AddUsedField("dvi_id");
			}
		}

		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			// Only hrdwr_id is printed. For example, Hrdwr_id = "A1" gives "DaoGcSysDviAi:
			// hrdwr_id=A1, ", with the trailing comma and space kept.
			sb.Append("hrdwr_id=" + this._hrdwr_id.ToString() + ", ");
			return "DaoGcSysDviAi: " + sb.ToString();
		}

	}
}
