/*
 * Collects selection values for the GC_RESULT table as named entries. Each property is write-only,
 * and its setter hands the assigned value, under a string equal to the property's own name, to the
 * inherited AddProperty. Only properties a caller actually assigns produce an AddProperty call,
 * and each assignment makes exactly one call. With no getters, none of these values can be read
 * back through this type.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	///<summary>
	///Represents the primary key of the table GC_RESULT.
	///
	///This file has been generated, including the Setter Methods of all the properties.
	///</summary>
	internal class DaoGcResultPrimaryKey : SelectionKeyBase
	{
        #region Parameter Properties 

        /// <summary>
        /// Application_id, Stream_id and Result_index are plain Int32, so null cannot be assigned
        /// to them; assigning 0 still calls AddProperty with 0 rather than being treated as unset.
        /// </summary>
        public Int32 Application_id
        { 
			set
			{
				// The literal repeats the property name exactly, including its capitalisation;
				// renaming the property without changing this string, or the reverse, would make
				// the two differ.
				AddProperty("Application_id", value);
			}
        }
 

        public Int32 Stream_id
        { 
			set
			{
				AddProperty("Stream_id", value);
			}
        }
 

        public Int32 Result_index
        { 
			set
			{
				AddProperty("Result_index", value);
			}
        }
 

        /// <summary>
        /// From here on the value-typed properties are Nullable, so assigning null still calls
        /// AddProperty, passing a null value under the name instead of skipping it.
        /// </summary>
        public Nullable<Int32> Peakid
        { 
			set
			{
				AddProperty("Peakid", value);
			}
        }
 

        public Nullable<Int32> Result_type
        { 
			set
			{
				AddProperty("Result_type", value);
			}
        }
 

        public Nullable<Int32> Status
        { 
			set
			{
				AddProperty("Status", value);
			}
        }
 

        public Nullable<Int32> Method_id
        { 
			set
			{
				AddProperty("Method_id", value);
			}
        }
 

        public Nullable<Int32> Channel
        { 
			set
			{
				AddProperty("Channel", value);
			}
        }
 

        public Nullable<Int32> Program_id
        { 
			set
			{
				AddProperty("Program_id", value);
			}
        }
 

        /// <summary>
        /// String values, including null and empty strings, are forwarded unchanged; this setter
        /// does no trimming, length check or validation.
        /// </summary>
        public String Result_name
        { 
			set
			{
				AddProperty("Result_name", value);
			}
        }
 

        public String Value_units
        { 
			set
			{
				AddProperty("Value_units", value);
			}
        }
 

        /// <summary>
        /// The DateTime? value is passed as assigned; for example, a null here still produces a
        /// Cycle_runtime entry.
        /// </summary>
        public Nullable<DateTime> Cycle_runtime
        { 
			set
			{
				AddProperty("Cycle_runtime", value);
			}
        }
 

        public Nullable<Double> Buffered_value
        { 
			set
			{
				AddProperty("Buffered_value", value);
			}
        }
 

        public Nullable<DateTime> Saved_time
        { 
			set
			{
				AddProperty("Saved_time", value);
			}
        }
 

        public Nullable<Double> Saved_value
        { 
			set
			{
				AddProperty("Saved_value", value);
			}
        }
 

        public Nullable<Int32> Limitapp
        { 
			set
			{
				AddProperty("Limitapp", value);
			}
        }
 

        public Nullable<Int32> Limitref
        { 
			set
			{
				AddProperty("Limitref", value);
			}
        }
 

        public Nullable<Int32> Aoapp
        { 
			set
			{
				AddProperty("Aoapp", value);
			}
        }
 

        public Nullable<Int32> Aoref
        { 
			set
			{
				AddProperty("Aoref", value);
			}
        }
 

        public Nullable<Int32> Logval
        { 
			set
			{
				AddProperty("Logval", value);
			}
        }
 

        public Nullable<Int32> Trtval
        { 
			set
			{
				AddProperty("Trtval", value);
			}
        }
 

        public Nullable<Double> Host_euhi
        { 
			set
			{
				AddProperty("Host_euhi", value);
			}
        }
 

        public Nullable<Int32> Decimal_places
        { 
			set
			{
				AddProperty("Decimal_places", value);
			}
        }
 

        public Nullable<Int32> Doapp
        { 
			set
			{
				AddProperty("Doapp", value);
			}
        }
 

        public Nullable<Int32> Doref
        { 
			set
			{
				AddProperty("Doref", value);
			}
        }
 

        public Nullable<Double> Compare_value
        { 
			set
			{
				AddProperty("Compare_value", value);
			}
        }
 

        public Nullable<Double> Compare_margin
        { 
			set
			{
				AddProperty("Compare_margin", value);
			}
        }
 

        public Nullable<Double> Compare_dev_percent
        { 
			set
			{
				AddProperty("Compare_dev_percent", value);
			}
        }
 

        public Nullable<Int32> Compare_state
        { 
			set
			{
				AddProperty("Compare_state", value);
			}
        }
 

        public Nullable<Double> Compare_max_drift
        { 
			set
			{
				AddProperty("Compare_max_drift", value);
			}
        }
 

        public String Compare_ref_comp_name
        { 
			set
			{
				AddProperty("Compare_ref_comp_name", value);
			}
        }
 

        public Nullable<Int32> Pgmval
        { 
			set
			{
				// Assigning the same property twice calls AddProperty twice with the same name;
				// how a repeated name is handled is up to the base class.
				AddProperty("Pgmval", value);
			}
        }
 
		#endregion

	}
}
