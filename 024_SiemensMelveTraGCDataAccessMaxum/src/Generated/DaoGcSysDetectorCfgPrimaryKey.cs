/*
 * A write-only selection key for detector configuration rows. Each property has only a setter,
 * which passes the property's own name and the assigned value to AddProperty, inherited from
 * SelectionKeyBase. A caller builds the key by assigning just the properties it needs, and
 * properties it never assigns make no call.
 */
using System;
using System.Data.SqlClient;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// No state of its own: every value assigned here leaves the object only through AddProperty.
    /// </summary>
    internal class DaoGcSysDetectorCfgPrimaryKey : SelectionKeyBase
    {
        public DaoGcSysDetectorCfgPrimaryKey()
        {
        }
        
        /// <summary>
        /// Has no getter, so a value assigned here cannot be read back from this class.
        /// </summary>
        public string Hrdwr_id
        {
            set
            {
                AddProperty("Hrdwr_id", value);
            }
        }
        /// <summary>
        /// Nullable, so assigning null still calls AddProperty with a null value; the call is made,
        /// not skipped.
        /// </summary>
        public System.Nullable<int> Type
        {
            set
            {
                AddProperty("Type", value);
            }
        }
        public System.Nullable<int> Status
        {
            set
            {
                AddProperty("Status", value);
            }
        }
        public string Module_id
        {
            set
            {
                AddProperty("Module_id", value);
            }
        }
        public System.Nullable<int> Channel
        {
            set
            {
                AddProperty("Channel", value);
            }
        }
        public System.Nullable<int> Pic_id
        {
            set
            {
                AddProperty("Pic_id", value);
            }
        }
        public string Detector_channel
        {
            set
            {
                // Assigning the same property twice calls AddProperty twice with the same name.
                AddProperty("Detector_channel", value);
            }
        }
        public string Signal_ai
        {
            set
            {
                AddProperty("Signal_ai", value);
            }
        }
        public string Balance_ao
        {
            set
            {
                AddProperty("Balance_ao", value);
            }
        }
        public string Gain_do
        {
            set
            {
                AddProperty("Gain_do", value);
            }
        }
        public string Flamesense_di
        {
            set
            {
                AddProperty("Flamesense_di", value);
            }
        }
        public string Flameignite_do
        {
            set
            {
                AddProperty("Flameignite_do", value);
            }
        }

    }
}
