/*
 * Builds selection criteria for a record identified by a hardware id and related columns. Each
 * write-only property hands its own name and the assigned value to AddProperty from
 * SelectionKeyBase, so the key holds only the properties a caller actually sets. With no getters,
 * a value that was set can't be read back through this type.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Names go to AddProperty with the same capitalisation as the C# properties, unlike the
    /// lowercase column names DaoGcSysRemDo records. The property set also differs: Scanenable
    /// appears here, but not the pulse or timer fields.
    /// </summary>
    internal class DaoGcSysRemDiPrimaryKey : SelectionKeyBase
    {
        #region Attributes

        #region Hrdwr_id

        public String Hrdwr_id
        {
            set { AddProperty("Hrdwr_id", value); }
        }

        #endregion

        #region Adhref

        /// <summary>
        /// A nullable type lets a caller assign null explicitly, and that null is passed to
        /// AddProperty like any other value.
        /// </summary>
        public Nullable<Int32> Adhref
        {
            set { AddProperty("Adhref", value); }
        }

        #endregion

        #region Status

        public Nullable<Int32> Status
        {
            set { AddProperty("Status", value); }
        }

        #endregion

        #region Exclusive

        public Nullable<Boolean> Exclusive
        {
            set { AddProperty("Exclusive", value); }
        }

        #endregion

        #region Type

        public Nullable<Int32> Type
        {
            set { AddProperty("Type", value); }
        }

        #endregion

        #region Chanformat

        public Nullable<Int32> Chanformat
        {
            set { AddProperty("Chanformat", value); }
        }

        #endregion

        #region Timestamp

        public Nullable<System.DateTime> Timestamp
        {
            set { AddProperty("Timestamp", value); }
        }

        #endregion

        #region Value

        public Nullable<Boolean> Value
        {
            set { AddProperty("Value", value); }
        }

        #endregion

        #region Scanenable

        public Nullable<Boolean> Scanenable
        {
            set { AddProperty("Scanenable", value); }
        }

        #endregion

        #region Scanrate

        public Nullable<Int32> Scanrate
        {
            set { AddProperty("Scanrate", value); }
        }

        #endregion

        #region Rem_hrdwr_id

        public String Rem_hrdwr_id
        {
            set { AddProperty("Rem_hrdwr_id", value); }
        }

        #endregion

        #region Rem_name

        public Nullable<Int32> Rem_name
        {
            set { AddProperty("Rem_name", value); }
        }

        #endregion

        #region Linkref

        public String Linkref
        {
            set { AddProperty("Linkref", value); }
        }

        #endregion

        #endregion
    }
}
