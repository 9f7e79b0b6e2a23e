/*
 * Write-only selection key for the hardware table: each setter records its value under a property
 * name through AddProperty on the base class, so only properties that are actually assigned
 * contribute to the key passed to AddKeyBase.
 */
using System;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// There are no getters; assigning a property is the only way a value reaches the key.
    /// </summary>
    internal class DaoGcSysHardwarePrimaryKey : SelectionKeyBase
    {
        public String Hrdwr_id
        {
            set
            {
                AddProperty("Hrdwr_id", value);
            }
        }
        public Nullable<Int32> Type
        {
            set
            {
                AddProperty("Type", value);
            }
        }
        public Nullable<Int32> Status
        {
            set
            {
                AddProperty("Status", value);
            }
        }
        public String Module_id
        {
            set
            {
                AddProperty("Module_id", value);
            }
        }
        public Nullable<Int32> Channel
        {
            set
            {
                AddProperty("Channel", value);
            }
        }
        public Nullable<Int32> Pic_id
        {
            set
            {
                AddProperty("Pic_id", value);
            }
        }
    }
}
