/*
 * Builds a selection key for GcSnePic rows out of write-only properties. Each setter hands its
 * value to AddProperty from SelectionKeyBase under a fixed name. A caller forms the key by
 * assigning just the fields it wants to match on, in any order, and no value can be read back from
 * these properties.
 */
using System;
using Siemens.MelveTra.DataAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Primary key for selecting via non-ID fields from GcSnePic
    /// </summary>
    internal class DaoGcSnePicPrimaryKey : SelectionKeyBase
    {
        public string Hrdwr_id
        {
            set
            {
                this.AddProperty("Hrdwr_id", value);
            }
        }
        /// <summary>
        /// Address is a plain int, while Type, Number and Status are int?, so among the integer
        /// fields only those three can pass null to AddProperty.
        /// </summary>
        public int Address
        {
            set
            {
                this.AddProperty("Address", value);
            }
        }
        public int? Type
        {
            set
            {
                this.AddProperty("Type", value);
            }
        }
        public int? Number
        {
            set
            {
                this.AddProperty("Number", value);
            }
        }
        public string Name
        {
            set
            {
                this.AddProperty("Name", value);
            }
        }
        public string Revision
        {
            set
            {
                this.AddProperty("Revision", value);
            }
        }
        public string Serial_number
        {
            set
            {
                this.AddProperty("Serial_number", value);
            }
        }
        public int? Status
        {
            set
            {
                this.AddProperty("Status", value);
            }
        }
    }
}
