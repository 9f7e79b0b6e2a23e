/*
 * Gathers key values through SelectionKeyBase: each property is write-only and its setter passes a
 * fixed name string and the assigned value to the inherited AddProperty, so callers assign only
 * the parts they need and nothing can be read back from this class.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcDviCharPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Id is a plain int, so assigning it always passes a number, while the nullable properties
        /// such as Scheduleid can pass null.
        /// </summary>
        public int Id
        {
            set { AddProperty("Id", value); }
        }
        
        public String Devicename
        {
            set { AddProperty("Devicename", value); }
        }
        
        public String Regionname
        {
            set { AddProperty("Regionname", value); }
        }
        
        public String Datumaddress
        {
            set { AddProperty("Datumaddress", value); }
        }
        
        public System.Nullable<Int32> Scheduleid
        {
            set { AddProperty("Scheduleid", value); }
        }
        
        public System.Nullable<Int32> Status
        {
            set { AddProperty("Status", value); }
        }
        
        public System.Nullable<Boolean> Disable
        {
            set { AddProperty("Disable", value); }
        }
        
        public System.Nullable<System.DateTime> Timestamp
        {
            set { AddProperty("Timestamp", value); }
        }
        
        public System.Nullable<Boolean> Forcepoll
        {
            set { AddProperty("Forcepoll", value); }
        }
        
        public System.Nullable<Boolean> Forcewrite
        {
            set { AddProperty("Forcewrite", value); }
        }
        
        /// <summary>
        /// The literal "Value" is the name handed to AddProperty, and the setter keyword value is
        /// the data.
        /// </summary>
        public String Value
        {
            set { AddProperty("Value", value); }
        }
        
        /// <summary>
        /// Only the first letter is capitalized in the name string, so "Value_width" keeps its
        /// underscore and lowercase w.
        /// </summary>
        public System.Nullable<Int32> Value_width
        {
            set { AddProperty("Value_width", value); }
        }
    }
}
