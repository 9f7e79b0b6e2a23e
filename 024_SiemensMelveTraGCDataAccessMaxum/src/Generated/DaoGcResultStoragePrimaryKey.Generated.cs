using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Properties are write-only: each assignment is handed to AddProperty under a fixed name, and
    /// nothing here reads values back. The key holds only what was assigned, not every property.
    /// </summary>
    internal class DaoGcResultStoragePrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Sets the Application_id using the value of an integer.
        /// </summary>
        public int Application_id
        {
            set
            {
                // The string literal, not the property name, is what reaches AddProperty. Renaming
                // the property leaves the key unchanged, but editing the literal changes it.
                AddProperty("Application_id", value);
            }
        }

        /// <summary>
        /// Sets the Cycle_runtime using the value of a date.
        /// </summary>
        public DateTime Cycle_runtime
        {
            set
            {
                AddProperty("Cycle_runtime", value);
            }
        }

        /// <summary>
        /// Sets the Result_index using the value of an integer.
        /// </summary>
        public int Result_index
        {
            set
            {
                AddProperty("Result_index", value);
            }
        }

        /// <summary>
        /// Sets the Channel using the value of a nullable integer.
        /// </summary>
        public int? Channel
        {
            set
            {
                // Nullable setters pass null through to AddProperty too, so assigning null still
                // calls it, unlike never touching the property.
                AddProperty("Channel", value);
            }
        }

        /// <summary>
        /// Sets the Result_type using the value of a nullable integer.
        /// </summary>
        public int? Result_type
        {
            set
            {
                AddProperty("Result_type", value);
            }
        }

        /// <summary>
        /// Sets the Stream_id using the value of a nullable integer.
        /// </summary>
        public int? Stream_id
        {
            set
            {
                AddProperty("Stream_id", value);
            }
        }

        /// <summary>
        /// Sets the Method_id using the value of a nullable integer.
        /// </summary>
        public int? Method_id
        {
            set
            {
                AddProperty("Method_id", value);
            }
        }

        /// <summary>
        /// Sets the Program_id using the value of a nullable integer.
        /// </summary>
        public int? Program_id
        {
            set
            {
                AddProperty("Program_id", value);
            }
        }

        /// <summary>
        /// Sets the Result_name using the value of a string.
        /// </summary>
        public string Result_name
        {
            set
            {
                // Strings are passed as given. An empty string is not turned into null here.
                AddProperty("Result_name", value);
            }
        }

        /// <summary>
        /// Sets the Value_units using the value of a string.
        /// </summary>
        public string Value_units
        {
            set
            {
                AddProperty("Value_units", value);
            }
        }

        /// <summary>
        /// Sets the Saved_value using the value of a nullable double.
        /// </summary>
        public double? Saved_value
        {
            set
            {
                AddProperty("Saved_value", value);
            }
        }

        /// <summary>
        /// Sets the Buffered_value using the value of a nullable double.
        /// </summary>
        public double? Buffered_value
        {
            set
            {
                AddProperty("Buffered_value", value);
            }
        }

    }
}
