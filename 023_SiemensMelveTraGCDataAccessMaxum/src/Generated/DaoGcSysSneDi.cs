/*
 * Holds one record's column values as typed fields and tracks which columns a caller has assigned.
 * Each property setter stores the value in its backing field, then passes the lowercase column
 * name to AddUsedField from DaoGcBase. Reading a property changes nothing. Every assignment is
 * reported, including null or a repeat of the same value. ToString identifies the object by its
 * hrdwr_id value alone.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
    using System;
    using Siemens.MelveTra.GC.Common;
    using Siemens.MelveTra.Framework.DataAccess;
    
    
    internal class DaoGcSysSneDi : DaoGcBase {
        
        /// <summary>
        /// This starts as an empty string rather than null, so ToString on a freshly made object
        /// yields "DaoGcSysSneDi: hrdwr_id=, ".
        /// </summary>
        private string _hrdwr_id = "";
        
        /// <summary>
        /// Nullable fields start as null, and a getter returns that until a setter runs; null here
        /// is distinct from zero or false.
        /// </summary>
        private Nullable<int> _adhref = default(Nullable<int>);
        
        private Nullable<int> _status = default(Nullable<int>);
        
        private Nullable<bool> _exclusive = default(Nullable<bool>);
        
        private Nullable<int> _type = default(Nullable<int>);
        
        private Nullable<int> _chanformat = default(Nullable<int>);
        
        private Nullable<bool> _value = default(Nullable<bool>);
        
        private Nullable<bool> _scanenable = default(Nullable<bool>);
        
        private Nullable<int> _scanrate = default(Nullable<int>);
        
        /// <summary>
        /// There is no initializer, so unlike _hrdwr_id this field starts as null.
        /// </summary>
        private string _module_id;
        
        private Nullable<int> _channel = default(Nullable<int>);
        
        private Nullable<int> _pic_id = default(Nullable<int>);
        
        public string Hrdwr_id {
            get {
                return this._hrdwr_id;
            }
            // The string passed is the lowercase column name, not the property name, so renaming
            // the property keeps the same tracked name unless this literal changes too.
            set {
                this._hrdwr_id = value;
                this.AddUsedField("hrdwr_id");
            }
        }
        
        public Nullable<int> Adhref {
            get {
                return this._adhref;
            }
            set {
                this._adhref = value;
                this.AddUsedField("adhref");
            }
        }
        
        public Nullable<int> Status {
            get {
                return this._status;
            }
            set {
                this._status = value;
                this.AddUsedField("status");
            }
        }
        
        public Nullable<bool> Exclusive {
            get {
                return this._exclusive;
            }
            set {
                this._exclusive = value;
                this.AddUsedField("exclusive");
            }
        }
        
        public Nullable<int> Type {
            get {
                return this._type;
            }
            set {
                this._type = value;
                this.AddUsedField("type");
            }
        }
        
        public Nullable<int> Chanformat {
            get {
                return this._chanformat;
            }
            set {
                this._chanformat = value;
                this.AddUsedField("chanformat");
            }
        }
        
        /// <summary>
        /// The backing field is named _value, so inside this setter this._value is the field and
        /// the bare value is the assigned argument.
        /// </summary>
        public Nullable<bool> Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
                this.AddUsedField("value");
            }
        }
        
        public Nullable<bool> Scanenable {
            get {
                return this._scanenable;
            }
            set {
                this._scanenable = value;
                this.AddUsedField("scanenable");
            }
        }
        
        public Nullable<int> Scanrate {
            get {
                return this._scanrate;
            }
            set {
                this._scanrate = value;
                this.AddUsedField("scanrate");
            }
        }
        
        public string Module_id {
            get {
                return this._module_id;
            }
            set {
                this._module_id = value;
                this.AddUsedField("module_id");
            }
        }
        
        public Nullable<int> Channel {
            get {
                return this._channel;
            }
            set {
                this._channel = value;
                this.AddUsedField("channel");
            }
        }
        
        public Nullable<int> Pic_id {
            get {
                return this._pic_id;
            }
            set {
                this._pic_id = value;
                this.AddUsedField("pic_id");
            }
        }
        
        /// <summary>
        /// Only hrdwr_id is included, followed by a trailing comma and space; for Hrdwr_id "A7"
        /// this returns "DaoGcSysSneDi: hrdwr_id=A7, ", and all other fields are left out.
        /// </summary>
        public override string ToString() {
            return ("DaoGcSysSneDi: hrdwr_id=" 
                        + (this._hrdwr_id.ToString() + ", "));
        }
    }
}
