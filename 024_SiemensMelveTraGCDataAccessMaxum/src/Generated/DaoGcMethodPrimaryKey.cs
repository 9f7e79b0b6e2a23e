/*
 * Builds a selection key for method rows: each write-only property passes its column name and the
 * assigned value to the base class's AddProperty, so only properties a caller actually sets are
 * handed to the key.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// There are no getters, so values can only be pushed into the base, and AddProperty is called
	/// in the order the properties are assigned.
	/// </summary>
	internal class DaoGcMethodPrimaryKey : SelectionKeyBase
	{
		public int Application_id { set { base.AddProperty("Application_id", value); } }

		public int Method_id { set { base.AddProperty("Method_id", value); } }

		/// <summary>
		/// Because the type is nullable, a caller can assign null on purpose, which still calls
		/// AddProperty, unlike leaving the property unset.
		/// </summary>
		public int? Method_type { set { base.AddProperty("Method_type", value); } }

		public double? Cycle_length { set { base.AddProperty("Cycle_length", value); } }

		public double? Injection_lag { set { base.AddProperty("Injection_lag", value); } }

		public string Method_name { set { base.AddProperty("Method_name", value); } }

		public bool? Flagged_for_download { set { base.AddProperty("Flagged_for_download", value); } }

		public bool? Amount_area { set { base.AddProperty("Amount_area", value); } }

		public bool? Acq_all_chan { set { base.AddProperty("Acq_all_chan", value); } }

		public bool? Auto_update { set { base.AddProperty("Auto_update", value); } }

		public int? Curr_cal { set { base.AddProperty("Curr_cal", value); } }

		public int? Run_type { set { base.AddProperty("Run_type", value); } }

		public bool? Enable { set { base.AddProperty("Enable", value); } }

		public DateTime? Last_download { set { base.AddProperty("Last_download", value); } }

		public DateTime? Last_accept_cal { set { base.AddProperty("Last_accept_cal", value); } }

		public double? Cycle_length_timeout { set { base.AddProperty("Cycle_length_timeout", value); } }
	}
}
