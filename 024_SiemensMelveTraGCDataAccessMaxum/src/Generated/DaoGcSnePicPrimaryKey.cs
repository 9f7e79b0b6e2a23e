using System;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
	/// <summary>
	/// Primary key class for table "gc_sne_pic".
	/// </summary>
	internal class DaoGcSnePicPrimaryKey : SelectionKeyBase {
		
		
		/// <summary>
		/// Sets value for column "hrdwr_id".
		/// </summary>
		public String Hrdwr_id {
			// Write-only: the key keeps no field, so a value given here cannot be read back
			// through this class.
			set {
				AddProperty("Hrdwr_id", value);
			}
		}
		
		/// <summary>
		/// Sets value for column "address".
		/// </summary>
		public Int32 Address {
			set {
				AddProperty("Address", value);
			}
		}
		
		/// <summary>
		/// Sets value for column "type".
		/// </summary>
		public Nullable<Int32> Type {
			// A null assigned here is still passed to AddProperty, so setting null is not the same
			// as never setting it.
			set {
				AddProperty("Type", value);
			}
		}
		
		/// <summary>
		/// Sets value for column "number".
		/// </summary>
		public Nullable<Int32> Number {
			set {
				AddProperty("Number", value);
			}
		}
		
		/// <summary>
		/// Sets value for column "name".
		/// </summary>
		public String Name {
			set {
				AddProperty("Name", value);
			}
		}
		
		/// <summary>
		/// Sets value for column "revision".
		/// </summary>
		public String Revision {
			set {
				AddProperty("Revision", value);
			}
		}
		
		/// <summary>
		/// Sets value for column "serial_number".
		/// </summary>
		public String Serial_number {
			set {
				AddProperty("Serial_number", value);
			}
		}
		
		/// <summary>
		/// Sets value for column "status".
		/// </summary>
		public Nullable<Int32> Status {
			set {
				AddProperty("Status", value);
			}
		}
	}
}
