using System;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Primary key of the table GCAPPAO_
    /// </summary>
    internal class DaoGcAppaoPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Field Application_id.
        /// </summary>
        public int Application_id
        {
            // The setters are write-only, so a key is built by assignment and cannot be read back
            // through these properties. Each assignment passes the column name and the value to
            // AddProperty. An unassigned property is never passed at all.
            set { AddProperty("Application_id", value); }
        }

        /// <summary>
        /// Field Id.
        /// </summary>
        public int Id
        {
            // The name literal is passed exactly as written. It is not derived from the property
            // name, so renaming the property leaves the passed name unchanged.
            set { AddProperty("Id", value); }
        }

        /// <summary>
        /// Field Name.
        /// </summary>
        public String Name
        {
            set { AddProperty("Name", value); }
        }

        /// <summary>
        /// Field Io_status.
        /// </summary>
        public Nullable< int> Io_status
        {
            // Assigning null still calls AddProperty, with a null value. That is different from
            // leaving the property unassigned, where AddProperty is never called.
            set { AddProperty("Io_status", value); }
        }

        /// <summary>
        /// Field Enable.
        /// </summary>
        public Nullable< bool> Enable
        {
            set { AddProperty("Enable", value); }
        }

        /// <summary>
        /// Field Hrdwr_id.
        /// </summary>
        public String Hrdwr_id
        {
            set { AddProperty("Hrdwr_id", value); }
        }

        /// <summary>
        /// Field Unittext.
        /// </summary>
        public String Unittext
        {
            set { AddProperty("Unittext", value); }
        }

        /// <summary>
        /// Field Value.
        /// </summary>
        public Nullable< double> Value
        {
            set { AddProperty("Value", value); }
        }

        /// <summary>
        /// Field Readback.
        /// </summary>
        public Nullable< double> Readback
        {
            set { AddProperty("Readback", value); }
        }

        /// <summary>
        /// Field Zero.
        /// </summary>
        public Nullable< double> Zero
        {
            set { AddProperty("Zero", value); }
        }

        /// <summary>
        /// Field Fullscale.
        /// </summary>
        public Nullable< double> Fullscale
        {
            set { AddProperty("Fullscale", value); }
        }

        /// <summary>
        /// Field Limitapp.
        /// </summary>
        public Nullable< int> Limitapp
        {
            set { AddProperty("Limitapp", value); }
        }

        /// <summary>
        /// Field Limitref.
        /// </summary>
        public Nullable< int> Limitref
        {
            set { AddProperty("Limitref", value); }
        }

        /// <summary>
        /// Field Hrdwrapp.
        /// </summary>
        public Nullable< int> Hrdwrapp
        {
            set { AddProperty("Hrdwrapp", value); }
        }

        /// <summary>
        /// Field Hrdwrref.
        /// </summary>
        public Nullable< int> Hrdwrref
        {
            set { AddProperty("Hrdwrref", value); }
        }

        /// <summary>
        /// Field Startupvalue.
        /// </summary>
        public Nullable< double> Startupvalue
        {
            set { AddProperty("Startupvalue", value); }
        }

        /// <summary>
        /// Field Use_startupvalue.
        /// </summary>
        public Nullable< bool> Use_startupvalue
        {
            set { AddProperty("Use_startupvalue", value); }
        }
    }
}
