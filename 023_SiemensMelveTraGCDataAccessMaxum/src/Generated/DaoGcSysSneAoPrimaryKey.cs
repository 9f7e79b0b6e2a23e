/*
 * Gathers named values into a selection key through write-only properties. Each setter hands its
 * own name and the assigned value to AddProperty, which this class inherits from SelectionKeyBase.
 * Callers set only the properties they want in the key. Nothing here reads a value back.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
    using System;
    
    
    /// <summary>
    /// The class has no getters or fields of its own, so all its state lives in whatever
    /// AddProperty keeps in SelectionKeyBase.
    /// </summary>
    internal class DaoGcSysSneAoPrimaryKey : SelectionKeyBase {
        
        /// <summary>
        /// The name passed matches the property name in the same Pascal casing, unlike the
        /// lowercase column names that DaoGcSysSneDi passes to AddUsedField.
        /// </summary>
        public string Hrdwr_id {
            set {
                this.AddProperty("Hrdwr_id", value);
            }
        }
        
        /// <summary>
        /// Because the type is nullable, a caller can assign null explicitly, and the setter
        /// forwards it to AddProperty unchanged, just as it does a number.
        /// </summary>
        public Nullable<int> Adhref {
            set {
                this.AddProperty("Adhref", value);
            }
        }
        
        public Nullable<int> Status {
            set {
                this.AddProperty("Status", value);
            }
        }
        
        public Nullable<bool> Exclusive {
            set {
                this.AddProperty("Exclusive", value);
            }
        }
        
        public Nullable<int> Type {
            set {
                this.AddProperty("Type", value);
            }
        }
        
        public Nullable<int> Chanformat {
            set {
                this.AddProperty("Chanformat", value);
            }
        }
        
        public Nullable<double> Fracfs_value {
            set {
                this.AddProperty("Fracfs_value", value);
            }
        }
        
        public Nullable<int> Rawvalue {
            set {
                this.AddProperty("Rawvalue", value);
            }
        }
        
        public Nullable<bool> Rampable {
            set {
                this.AddProperty("Rampable", value);
            }
        }
        
        public Nullable<int> Datatype {
            set {
                this.AddProperty("Datatype", value);
            }
        }
        
        public Nullable<bool> Use_failsafe {
            set {
                this.AddProperty("Use_failsafe", value);
            }
        }
        
        public Nullable<double> Failsafe_value {
            set {
                this.AddProperty("Failsafe_value", value);
            }
        }
        
        public string Module_id {
            set {
                this.AddProperty("Module_id", value);
            }
        }
        
        public Nullable<int> Channel {
            set {
                this.AddProperty("Channel", value);
            }
        }
        
        public Nullable<int> Pic_id {
            set {
                this.AddProperty("Pic_id", value);
            }
        }
    }
}
