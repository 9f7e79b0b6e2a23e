/*
 * Builds a key from named values through write-only properties, and each setter hands a fixed key
 * string and the given value to AddProperty, which it inherits from SelectionKeyBase. The class
 * keeps no fields of its own and has no getters, so nothing can be read back from it. What the key
 * holds is decided by which setters run and in what order, and that result lives in the base
 * class.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    
    
    internal class DaoGcRealtimeBufferPrimaryKey : SelectionKeyBase
    {
        
        /// <summary>
        /// Id is a plain int and cannot be given null, while every other property here accepts
        /// null, either as a nullable value type or, for Points, as an array reference, and that
        /// null is passed to AddProperty unchanged.
        /// </summary>
        public int Id {
            set {
				// Each key keeps the exact casing of its property, such as "Buffer_id", whereas
				// DaoGcResult records lowercase names.
				this.AddProperty("Id", value);
			}
        }
        
        public System.Nullable<int> Interval {
            set {
				this.AddProperty("Interval", value);
			}
        }
        
        public System.Nullable<int> Ticktime {
            set {
				this.AddProperty("Ticktime", value);
			}
        }
        
        public System.Nullable<int> Counter {
            set {
				this.AddProperty("Counter", value);
			}
        }
        
        public System.Nullable<bool> Active {
            set {
				this.AddProperty("Active", value);
			}
        }
        
        public System.Nullable<bool> Continuous {
            set {
				this.AddProperty("Continuous", value);
			}
        }
        
        public System.Nullable<int> Buffer_id {
            set {
				this.AddProperty("Buffer_id", value);
			}
        }
        
        public System.Nullable<int> Detectorapp {
            set {
				this.AddProperty("Detectorapp", value);
			}
        }
        
        public System.Nullable<int> Detectorref {
            set {
				this.AddProperty("Detectorref", value);
			}
        }
        
        public System.Nullable<double> Sample_interval {
            set {
				this.AddProperty("Sample_interval", value);
			}
        }
        
        /// <summary>
        /// This setter passes the caller's array reference straight to AddProperty without copying
        /// it.
        /// </summary>
        public byte[] Points {
            set {
				this.AddProperty("Points", value);
			}
        }
        
        public System.Nullable<int> In_ptr {
            set {
				this.AddProperty("In_ptr", value);
			}
        }
        
        public System.Nullable<int> Out_ptr {
            set {
				this.AddProperty("Out_ptr", value);
			}
        }
        
        public System.Nullable<int> Statup_delay {
            set {
				this.AddProperty("Statup_delay", value);
			}
        }
        
        public System.Nullable<int> X_full_scale {
            set {
				this.AddProperty("X_full_scale", value);
			}
        }
        
        public System.Nullable<int> X_offset {
            set {
				this.AddProperty("X_offset", value);
			}
        }
        
        public System.Nullable<int> Y_full_scale {
            set {
				this.AddProperty("Y_full_scale", value);
			}
        }
        
        public System.Nullable<int> Y_offset {
            set {
				this.AddProperty("Y_offset", value);
			}
        }
    }
}
