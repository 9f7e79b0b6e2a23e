using Siemens.MelveTra.GC.DataAccess.Providers;
using Siemens.MelveTra.GC.DataAccess.ProviderBase;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// This class represents the table selection for the [GcSysAdhAo] table.
    /// It is the PrimaryKey definition for the selection of the records from the [GcSysAdhAo] for
    /// methods of the DaoGcSysAdhAo. When an instance of DaoGcSysAdhAoPrimaryKey is created,
    /// all properties are automatically initialized to null. When a property is set,
    /// it is taken for selection, until cleared. Cleared properties are not considered
    /// for selection.
    /// </summary>
    internal class DaoGcSysAdhAoPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Each setter forwards only the column name and value to AddProperty, so these members are
        /// write-only and a key's criteria cannot be read back through them. The quoted name must
        /// stay equal to the column it selects on.
        /// </summary>
        public string Hrdwr_id { set { AddProperty("Hrdwr_id", value); } }
        public int? Adhref { set { AddProperty("Adhref", value); } }
        public int? Status { set { AddProperty("Status", value); } }
        public bool? Exclusive { set { AddProperty("Exclusive", value); } }
        public int? Type { set { AddProperty("Type", value); } }
        public int? Chanformat { set { AddProperty("Chanformat", value); } }
        /// <summary>
        /// Timestamp and Fracfs_value are selected through the same AddProperty path as the integer
        /// columns.
        /// </summary>
        public System.DateTime? Timestamp { set { AddProperty("Timestamp", value); } }
        public double? Fracfs_value { set { AddProperty("Fracfs_value", value); } }
        public int? Rawvalue { set { AddProperty("Rawvalue", value); } }
        public bool? Rampable { set { AddProperty("Rampable", value); } }
        public int? Datatype { set { AddProperty("Datatype", value); } }
        public int? Loop { set { AddProperty("Loop", value); } }
        public int? Unit { set { AddProperty("Unit", value); } }
        public int? Slot { set { AddProperty("Slot", value); } }
        public int? Channel { set { AddProperty("Channel", value); } }

        /// <summary>
        /// Constructor
        /// </summary>
        public DaoGcSysAdhAoPrimaryKey()
            : base()
        {
        }
    }
}
