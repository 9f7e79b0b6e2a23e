/*
 * Builds a selection key for a GC method record by handing named values to the SelectionKeyBase it
 * derives from, with one AddProperty call for each property that is assigned.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    using Siemens.MelveTra.GC.DataAccess.Maxum;

    /// <summary>
    /// Every property is set-only, so a key is filled by assignment and nothing can be read back
    /// through this class; a property that is never assigned makes no AddProperty call.
    /// </summary>
    internal class DaoGcMethodPrimaryKey : SelectionKeyBase
    {
        public int Application_id { set { AddProperty("Application_id", value); } }
        public int Method_id { set { AddProperty("Method_id", value); } }
        /// <summary>
        /// From here on the types are nullable, so null can be passed on purpose, while
        /// Application_id and Method_id above always take a number.
        /// </summary>
        public int? Method_type { set { AddProperty("Method_type", value); } }
        public double? Cycle_length { set { AddProperty("Cycle_length", value); } }
        public double? Injection_lag { set { AddProperty("Injection_lag", value); } }
        public string Method_name { set { AddProperty("Method_name", value); } }
        public bool? Flagged_for_download { set { AddProperty("Flagged_for_download", value); } }
        public bool? Amount_area { set { AddProperty("Amount_area", value); } }
        public bool? Acq_all_chan { set { AddProperty("Acq_all_chan", value); } }
        public bool? Auto_update { set { AddProperty("Auto_update", value); } }
        public int? Curr_cal { set { AddProperty("Curr_cal", value); } }
        public int? Run_type { set { AddProperty("Run_type", value); } }
        public bool? Enable { set { AddProperty("Enable", value); } }
        public double? Cycle_length_timeout { set { AddProperty("Cycle_length_timeout", value); } }

    }
}
