/*
 * Holds one digital input row as a serializable object. Each property keeps its value in a private
 * backing field, and each setter also reports a lowercase field name to the inherited
 * AddUsedField, so the base class learns which fields have been assigned. Getters only read the
 * backing field and report nothing. Field initializers bypass the setters, so a new object has
 * reported no fields until its properties are assigned. ToString shows only the hardware id.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// The attribute marks the backing fields declared here, such as _hrdwr_id and _value, for
    /// runtime serialization.
    /// </summary>
    [Serializable] 
    internal class DaoGcSysDi : DaoGcBase
    {
        /// <summary>
        /// This starts as an empty string rather than null, so ToString works even when the id was
        /// never set. Assigning null through the setter removes that guarantee.
        /// </summary>
        private System.String _hrdwr_id = "";        
        public System.String Hrdwr_id
        {
            get
            {
                return _hrdwr_id;
            }
            set
            {
                _hrdwr_id = value;         
		// This runs on every assignment, even one that repeats the current value, so the name is
		// reported each time. The base class receives this string rather than the property name,
		// so renaming the property alone leaves the reported name unchanged.
		AddUsedField("hrdwr_id");
	    }
        }
        
        /// <summary>
        /// Nullable fields start at null through default. A null value can therefore mean either
        /// never assigned or assigned null, and only whether the setter ran, which AddUsedField
        /// hears about, separates the two cases.
        /// </summary>
        private System.Nullable<System.Int32> _adhref = default(System.Nullable<System.Int32>);        
        public System.Nullable<System.Int32> Adhref
        {
            get
            {
                return _adhref;
            }
            set
            {
                _adhref = value;         
		AddUsedField("adhref");
	    }
        }
        
        private System.Nullable<System.Int32> _status = default(System.Nullable<System.Int32>);        
        public System.Nullable<System.Int32> Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;         
		AddUsedField("status");
	    }
        }
        
        private System.Nullable<System.Boolean> _exclusive = default(System.Nullable<System.Boolean>);        
        public System.Nullable<System.Boolean> Exclusive
        {
            get
            {
                return _exclusive;
            }
            set
            {
                _exclusive = value;         
		AddUsedField("exclusive");
	    }
        }
        
        private System.Nullable<System.Int32> _type = default(System.Nullable<System.Int32>);        
        public System.Nullable<System.Int32> Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;         
		AddUsedField("type");
	    }
        }
        
        private System.Nullable<System.Int32> _chanformat = default(System.Nullable<System.Int32>);        
        public System.Nullable<System.Int32> Chanformat
        {
            get
            {
                return _chanformat;
            }
            set
            {
                _chanformat = value;         
		AddUsedField("chanformat");
	    }
        }
        
        private System.Nullable<System.DateTime> _timestamp = default(System.Nullable<System.DateTime>);        
        public System.Nullable<System.DateTime> Timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;         
		AddUsedField("timestamp");
	    }
        }
        
        private System.Nullable<System.Boolean> _value = default(System.Nullable<System.Boolean>);        
        public System.Nullable<System.Boolean> Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The left side is the backing field _value, and the right side is the setter's
                // implicit value parameter.
                _value = value;         
		AddUsedField("value");
	    }
        }
        
        private System.Nullable<System.Boolean> _scanenable = default(System.Nullable<System.Boolean>);        
        public System.Nullable<System.Boolean> Scanenable
        {
            get
            {
                return _scanenable;
            }
            set
            {
                _scanenable = value;         
		AddUsedField("scanenable");
	    }
        }
        
        private System.Nullable<System.Int32> _scanrate = default(System.Nullable<System.Int32>);        
        public System.Nullable<System.Int32> Scanrate
        {
            get
            {
                return _scanrate;
            }
            set
            {
                _scanrate = value;         
		AddUsedField("scanrate");
	    }
        }
        
        private System.Nullable<System.Boolean> _failsafe_value = default(System.Nullable<System.Boolean>);        
        public System.Nullable<System.Boolean> Failsafe_value
        {
            get
            {
                return _failsafe_value;
            }
            set
            {
                _failsafe_value = value;         
		AddUsedField("failsafe_value");
	    }
        }
        
        private System.Nullable<System.Boolean> _use_failsafe = default(System.Nullable<System.Boolean>);        
        public System.Nullable<System.Boolean> Use_failsafe
        {
            get
            {
                return _use_failsafe;
            }
            set
            {
                _use_failsafe = value;         
		AddUsedField("use_failsafe");
	    }
        }
        
        public override string ToString()
	{
		// This reads the backing field directly. For Hrdwr_id set to AB1 it yields "DaoGcSysDi:
		// hrdwr_id=AB1, ". If the id was set to null, the inner ToString call throws
		// NullReferenceException.
		return "DaoGcSysDi: hrdwr_id=" + this._hrdwr_id.ToString() + ", ";
	}            
    }
}
