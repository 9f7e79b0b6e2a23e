/*
 * Builds a selection key by passing named values to AddProperty, which it inherits from
 * SelectionKeyBase. Every property is write-only. Setting one forwards the property's own name,
 * spelled exactly as the property, together with the assigned value. A caller therefore sets only
 * the fields it wants in the key, and nothing can be read back from this class.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Any of the eighteen setters can add a value to the key, not only Id.
    /// </summary>
    class DaoGcSneCtrlPrimaryKey : SelectionKeyBase
    {
        public int Id
        {
            set { AddProperty("Id", value); }
        }
        public string Sne_name
        {
            set { AddProperty("Sne_name", value); }
        }
        /// <summary>
        /// The nullable setters accept null, so assigning Sne_type = null forwards a null value
        /// under "Sne_type".
        /// </summary>
        public int? Sne_type
        {
            set { AddProperty("Sne_type", value); }
        }
        public string Serial_number
        {
            set { AddProperty("Serial_number", value); }
        }
        public string Sne_version
        {
            set { AddProperty("Sne_version", value); }
        }
        public string Os_version
        {
            set { AddProperty("Os_version", value); }
        }
        public bool? Enable
        {
            set { AddProperty("Enable", value); }
        }
        public int? Status
        {
            set { AddProperty("Status", value); }
        }
        public int? Bus_master
        {
            set { AddProperty("Bus_master", value); }
        }
        public int? Sne_config
        {
            set { AddProperty("Sne_config", value); }
        }
        public int? Simulation
        {
            set { AddProperty("Simulation", value); }
        }
        public int? Load_option
        {
            set { AddProperty("Load_option", value); }
        }
        public int? Load_status
        {
            set { AddProperty("Load_status", value); }
        }
        public int? Boot_cnt
        {
            set { AddProperty("Boot_cnt", value); }
        }
        public DateTime? Boot_date
        {
            set { AddProperty("Boot_date", value); }
        }
        public DateTime? Down_date
        {
            set { AddProperty("Down_date", value); }
        }
        public bool? Sim_method
        {
            set { AddProperty("Sim_method", value); }
        }
        public int? Sne_conn_ref
        {
            set { AddProperty("Sne_conn_ref", value); }
        }
    }
}
