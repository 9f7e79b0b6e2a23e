/*
 * Selection key for sys_hardware with write-only properties, one per column. Each setter hands its
 * name and value to the base class, so only properties actually assigned are passed on.
 */
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// primary key for table sys_hardware.
    /// </summary>
    internal class DaoGcSysHardwarePrimaryKey : SelectionKeyBase
    {
        public string Hrdwr_id
        {
            set { base.AddProperty("Hrdwr_id", value); }
        }
        /// <summary>
        /// The integer columns are nullable here, so a key can carry null for them.
        /// </summary>
        public int? Type
        {
            set { base.AddProperty("Type", value); }
        }
        public int? Status
        {
            set { base.AddProperty("Status", value); }
        }
        public string Module_id
        {
            set { base.AddProperty("Module_id", value); }
        }
        public int? Channel
        {
            set { base.AddProperty("Channel", value); }
        }
        public int? Pic_id
        {
            set { base.AddProperty("Pic_id", value); }
        }
    }
}
