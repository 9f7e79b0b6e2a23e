/*
 * Collects key values through write-only properties. Each setter passes its column name and the
 * assigned value to AddProperty in the SelectionKeyBase base class, so the key is built from
 * whichever properties a caller assigns, with one call per assignment in the order they are made.
 */
using System;

using DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Properties have no getters, so values cannot be read back from this object. The name strings
    /// passed on repeat the property names exactly, including case.
    /// </summary>
    internal class DaoGcSneCtrlPrimaryKey : SelectionKeyBase
    {
        public int Id { set { AddProperty("Id", value); } }
        public string Sne_name { set { AddProperty("Sne_name", value); } }
        /// <summary>
        /// Nullable setters hand the nullable value itself to AddProperty, so assigning null still
        /// makes a call for that name.
        /// </summary>
        public int? Sne_type { set { AddProperty("Sne_type", value); } }
        public string Serial_number { set { AddProperty("Serial_number", value); } }
        public string Sne_version { set { AddProperty("Sne_version", value); } }
        public string Os_version { set { AddProperty("Os_version", value); } }
        public bool? Enable { set { AddProperty("Enable", value); } }
        public int? Status { set { AddProperty("Status", value); } }
        public int? Bus_master { set { AddProperty("Bus_master", value); } }
        public int? Sne_config { set { AddProperty("Sne_config", value); } }
        public int? Simulation { set { AddProperty("Simulation", value); } }
        public int? Load_option { set { AddProperty("Load_option", value); } }
        public int? Load_status { set { AddProperty("Load_status", value); } }
        public int? Boot_cnt { set { AddProperty("Boot_cnt", value); } }
        public DateTime? Boot_date { set { AddProperty("Boot_date", value); } }
        public DateTime? Down_date { set { AddProperty("Down_date", value); } }
        public bool? Sim_method { set { AddProperty("Sim_method", value); } }
        public int? Sne_conn_ref { set { AddProperty("Sne_conn_ref", value); } }
    }
}
