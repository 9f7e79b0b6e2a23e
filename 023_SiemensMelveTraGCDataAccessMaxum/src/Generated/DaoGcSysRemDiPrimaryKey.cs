/*
 * Builds a selection key from optional column values: each property is write-only, and each
 * assignment passes a fixed name and the given value to the base class's AddProperty, so a caller
 * sets only the columns that should take part in the key and the base class holds what was
 * collected.
 */
#region Using Directives
using System;
using DbAccess;
#endregion

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Primary Key class for table GC_SYS_REM_DI
    /// </summary>   
    internal class DaoGcSysRemDiPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// There is no getter, so values can be supplied but not read back here; a string may be
        /// passed as null, and assigning it again calls AddProperty again with the same name.
        /// </summary>
        public System.String Hrdwr_id
        {
            set { base.AddProperty("Hrdwr_id", value); }
        }

        public System.Nullable<int> Adhref
        {
            set { base.AddProperty("Adhref", value); }
        }

        public System.Nullable<int> Status
        {
            set { base.AddProperty("Status", value); }
        }

        public System.Nullable<bool> Exclusive
        {
            set { base.AddProperty("Exclusive", value); }
        }

        public System.Nullable<int> Type
        {
            set { base.AddProperty("Type", value); }
        }

        public System.Nullable<int> Chanformat
        {
            set { base.AddProperty("Chanformat", value); }
        }

        public System.Nullable<bool> Value
        {
            set { base.AddProperty("Value", value); }
        }

        public System.Nullable<bool> Scanenable
        {
            set { base.AddProperty("Scanenable", value); }
        }

        public System.Nullable<int> Scanrate
        {
            set { base.AddProperty("Scanrate", value); }
        }

        public System.String Rem_hrdwr_id
        {
            set { base.AddProperty("Rem_hrdwr_id", value); }
        }

        public System.Nullable<int> Rem_name
        {
            set { base.AddProperty("Rem_name", value); }
        }

        public System.Nullable<int> Polltimer
        {
            set { base.AddProperty("Polltimer", value); }
        }

        public System.String Linkref
        {
            set { base.AddProperty("Linkref", value); }
        }
    }
}
