/*
 * Builds a selection key from hardware ids, reference numbers, status, flags, a timestamp and link
 * fields. Each property is write-only and hands its name and value to AddProperty from
 * SelectionKeyBase, so a caller sets only the properties it wants in the key and can read none of
 * them back.
 */
using System;
using Oatech.Dao;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSysRemAoPrimaryKey : SelectionKeyBase
    {
        public string Hrdwr_id
        {
            // The name passed is the property name with its capital letter, not the lower-case
            // column name that the DaoGcSysRemDi setters record.
            set { AddProperty("Hrdwr_id", value); }
        }
        public Nullable<Int32> Adhref
        {
            set { AddProperty("Adhref", value); }
        }
        public Nullable<Int32> Status
        {
            set { AddProperty("Status", value); }
        }
        public Nullable<Boolean> Exclusive
        {
            set { AddProperty("Exclusive", value); }
        }
        public Nullable<Int32> Type
        {
            set { AddProperty("Type", value); }
        }
        public Nullable<Int32> Chanformat
        {
            set { AddProperty("Chanformat", value); }
        }
        public Nullable<DateTime> Timestamp
        {
            set { AddProperty("Timestamp", value); }
        }
        /// <summary>
        /// Nullable types let a caller pass null explicitly, and each setter forwards the value
        /// unchanged.
        /// </summary>
        public Nullable<Double> Fracfs_value
        {
            set { AddProperty("Fracfs_value", value); }
        }
        public Nullable<Int32> Rawvalue
        {
            set { AddProperty("Rawvalue", value); }
        }
        public Nullable<Boolean> Rampable
        {
            set { AddProperty("Rampable", value); }
        }
        public Nullable<Int32> Datatype
        {
            set { AddProperty("Datatype", value); }
        }
        public string Rem_hrdwr_id
        {
            set { AddProperty("Rem_hrdwr_id", value); }
        }
        public Nullable<Int32> Rem_name
        {
            set { AddProperty("Rem_name", value); }
        }
        public string Linkref
        {
            set { AddProperty("Linkref", value); }
        }
    }
}
