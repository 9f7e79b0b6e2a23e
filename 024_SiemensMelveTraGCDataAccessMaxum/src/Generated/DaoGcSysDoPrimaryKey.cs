/*
 * Builds a selection key for one row. Each setter passes its column value to AddProperty under a
 * name that matches the property's spelling. The properties are write-only, so a caller sets only
 * the columns it wants in the key and cannot read them back through this class.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
	internal class DaoGcSysDoPrimaryKey: SelectionKeyBase {

		public String Hrdwr_id {
			set {
				// The name string passed here keeps the property's capitalisation, unlike the
				// lower-case names that DaoGcSysDviAi passes to AddUsedField.
				this.AddProperty("Hrdwr_id", value);
			}
		}
		public System.Nullable<int> Adhref {
			set {
				this.AddProperty("Adhref", value);
			}
		}
		public System.Nullable<int> Status {
			set {
				this.AddProperty("Status", value);
			}
		}
		public System.Nullable<bool> Exclusive {
			set {
				this.AddProperty("Exclusive", value);
			}
		}
		public System.Nullable<int> Type {
			set {
				this.AddProperty("Type", value);
			}
		}
		public System.Nullable<int> Chanformat {
			set {
				this.AddProperty("Chanformat", value);
			}
		}
		public System.Nullable<DateTime> Timestamp {
			set {
				// A null Timestamp is passed to AddProperty as it is, with no check here.
				this.AddProperty("Timestamp", value);
			}
		}
		public System.Nullable<bool> Value {
			set {
				this.AddProperty("Value", value);
			}
		}
		public System.Nullable<int> Pulse_duration {
			set {
				this.AddProperty("Pulse_duration", value);
			}
		}
		public System.Nullable<int> Pulse_polarity_neg {
			set {
				this.AddProperty("Pulse_polarity_neg", value);
			}
		}
		public System.Nullable<int> Dotimerref {
			set {
				this.AddProperty("Dotimerref", value);
			}
		}
		public System.Nullable<int> Scanrate {
			set {
				this.AddProperty("Scanrate", value);
			}
		}
    }
}
