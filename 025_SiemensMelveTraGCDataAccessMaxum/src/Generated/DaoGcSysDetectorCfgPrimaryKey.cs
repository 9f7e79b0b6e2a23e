/*
 * Builds a selection key for detector configuration rows. Each property is write-only and hands
 * its value to the inherited AddProperty, under a name spelled exactly like the property, so the
 * base class collects only the properties a caller sets. Nothing here can read a value back or
 * remove one once it is added.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSysDetectorCfgPrimaryKey : SelectionKeyBase
    {
        public System.String Hrdwr_id
        {
            set
            {
                // The name string, not the property name, is what the base class receives, so
                // renaming the property alone changes nothing downstream. These names keep their
                // capital first letter, while DaoGcSysDi passes lowercase names to AddUsedField.
                AddProperty("Hrdwr_id", value);
            }
        }
        /// <summary>
        /// A caller may assign null to these Nullable Int32 properties, and AddProperty is still
        /// called with that null as the value.
        /// </summary>
        public System.Nullable<System.Int32> Type
        {
            set
            {
                AddProperty("Type", value);
            }
        }
        public System.Nullable<System.Int32> Status
        {
            set
            {
                AddProperty("Status", value);
            }
        }
        public System.String Module_id
        {
            set
            {
                AddProperty("Module_id", value);
            }
        }
        public System.Nullable<System.Int32> Channel
        {
            set
            {
                AddProperty("Channel", value);
            }
        }
        public System.Nullable<System.Int32> Pic_id
        {
            set
            {
                AddProperty("Pic_id", value);
            }
        }
        public System.String Detector_channel
        {
            set
            {
                AddProperty("Detector_channel", value);
            }
        }
        public System.String Signal_ai
        {
            set
            {
                AddProperty("Signal_ai", value);
            }
        }
        public System.String Balance_ao
        {
            set
            {
                AddProperty("Balance_ao", value);
            }
        }
        public System.String Gain_do
        {
            set
            {
                AddProperty("Gain_do", value);
            }
        }
        public System.String Flamesense_di
        {
            set
            {
                AddProperty("Flamesense_di", value);
            }
        }
        public System.String Flameignite_do
        {
            set
            {
                AddProperty("Flameignite_do", value);
            }
        }
    }
}
