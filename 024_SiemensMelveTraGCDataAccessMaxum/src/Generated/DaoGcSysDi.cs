/*
 * Holds one digital-input record as private backing fields behind get/set properties. Each setter
 * stores the value and then reports the field's lowercase name to AddUsedField from DaoGcBase.
 * Getters only return the backing field and report nothing. Unassigned fields read as their
 * defaults: an empty string for Hrdwr_id and null for the rest. ToString shows only hrdwr_id.
 */
using System;
using System.Data.SqlClient;
using DbAccess;
using DbAccess.Attributes;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Unlike a selection key, this keeps every value and exposes it through getters, so a caller
    /// can both fill it and read it back.
    /// </summary>
    internal class DaoGcSysDi : DaoGcBase
    {
        // Private Field Declarations		
        private string _hrdwr_id = "";
        /// <summary>
        /// Every field from here on starts as null. Only _hrdwr_id, just above, starts as an empty
        /// string, so an unset Hrdwr_id reads as "" rather than null.
        /// </summary>
        private System.Nullable<int> _adhref = default(System.Nullable<int>);
        private System.Nullable<int> _status = default(System.Nullable<int>);
        private System.Nullable<bool> _exclusive = default(System.Nullable<bool>);
        private System.Nullable<int> _type = default(System.Nullable<int>);
        private System.Nullable<int> _chanformat = default(System.Nullable<int>);
        /// <summary>
        /// Nullable DateTime, so "no timestamp" is null rather than DateTime.MinValue.
        /// </summary>
        private System.Nullable<System.DateTime> _timestamp = default(System.Nullable<System.DateTime>);
        private System.Nullable<bool> _value = default(System.Nullable<bool>);
        private System.Nullable<bool> _scanenable = default(System.Nullable<bool>);
        private System.Nullable<int> _scanrate = default(System.Nullable<int>);

        
        // Constructor
        /// <summary>
        /// Creates a new instance of the DaoGcSysDi class.
        /// </summary>
        public DaoGcSysDi()
        {
        }		
		
        // Public Properties
        public string Hrdwr_id
        {
            get { return this._hrdwr_id; }
            set 
            { 
               // The value is stored before AddUsedField runs. Every assignment, including null or
               // a repeat of the current value, calls AddUsedField again with the same name.
               this._hrdwr_id = value;
               AddUsedField("hrdwr_id"); 
            }
        }
        
        public System.Nullable<int> Adhref
        {
            get { return this._adhref; }
            set 
            { 
               // The name passed to AddUsedField is the lowercase form of the property name, the
               // same pattern as every other setter here.
               this._adhref = value;
               AddUsedField("adhref"); 
            }
        }
        
        public System.Nullable<int> Status
        {
            get { return this._status; }
            set 
            { 
               this._status = value;
               AddUsedField("status"); 
            }
        }
        
        public System.Nullable<bool> Exclusive
        {
            get { return this._exclusive; }
            set 
            { 
               this._exclusive = value;
               AddUsedField("exclusive"); 
            }
        }
        
        public System.Nullable<int> Type
        {
            get { return this._type; }
            set 
            { 
               this._type = value;
               AddUsedField("type"); 
            }
        }
        
        public System.Nullable<int> Chanformat
        {
            get { return this._chanformat; }
            set 
            { 
               this._chanformat = value;
               AddUsedField("chanformat"); 
            }
        }
        
        public System.Nullable<System.DateTime> Timestamp
        {
            get { return this._timestamp; }
            set 
            { 
               this._timestamp = value;
               AddUsedField("timestamp"); 
            }
        }
        
        /// <summary>
        /// This property is named Value, so inside the setter "value" is the incoming argument and
        /// this.Value would be the property itself.
        /// </summary>
        public System.Nullable<bool> Value
        {
            get { return this._value; }
            set 
            { 
               this._value = value;
               AddUsedField("value"); 
            }
        }
        
        public System.Nullable<bool> Scanenable
        {
            get { return this._scanenable; }
            set 
            { 
               this._scanenable = value;
               AddUsedField("scanenable"); 
            }
        }
        
        public System.Nullable<int> Scanrate
        {
            get { return this._scanrate; }
            set 
            { 
               this._scanrate = value;
               AddUsedField("scanrate"); 
            }
        }

        public override string ToString()
        {
            // Only hrdwr_id is shown, followed by a trailing ", ". For example, "AB" gives
            // "DaoGcSysDi: hrdwr_id=AB, ", null gives "hrdwr_id=<null>, ", and the default ""
            // gives "hrdwr_id=, ".
            return "DaoGcSysDi: hrdwr_id=" + (_hrdwr_id==null ? "<null>" : _hrdwr_id.ToString()) + ", ";
        }
    }
}
