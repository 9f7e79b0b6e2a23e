/*
 * Builds a selection key for result storage rows. Each property is write-only and passes its value
 * to AddProperty under a fixed name, so a caller fills in only the members it wants in the key.
 * There are no getters, so the values can be read back only through whatever the base type keeps.
 */
using System;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcResultStoragePrimaryKey : SelectionKeyBase
    {
        public int Application_id
        {
			set { AddProperty("Application_id", value); }
        }

        public DateTime Cycle_runtime
        {
			set { AddProperty("Cycle_runtime", value); }
        }

        public int Result_index
        {
			set { AddProperty("Result_index", value); }
        }

        /// <summary>
        /// A nullable member passes its value straight through, so assigning null still calls
        /// AddProperty, with a null value, rather than skipping the name.
        /// </summary>
        public int? Channel
        {
			set { AddProperty("Channel", value); }
        }

        public int? Result_type
        {
			set { AddProperty("Result_type", value); }
        }

        public int? Stream_id
        {
			set { AddProperty("Stream_id", value); }
        }

        public int? Method_id
        {
			set { AddProperty("Method_id", value); }
        }

        public int? Program_id
        {
			set { AddProperty("Program_id", value); }
        }

        public string Result_name
        {
			set { AddProperty("Result_name", value); }
        }

        public string Value_units
        {
			set { AddProperty("Value_units", value); }
        }

        public double? Saved_value
        {
			set { AddProperty("Saved_value", value); }
        }

        public double? Buffered_value
        {
			set { AddProperty("Buffered_value", value); }
        }


    }
}
