/*
 * Builds a selection key for printer rows: each write-only property passes its own name and the
 * given value to AddProperty, inherited from SelectionKeyBase, so only the properties a caller
 * assigns reach AddProperty.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcPrinterPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// There are no getters, so values cannot be read back here, and each name string passed to
        /// AddProperty matches its property name exactly, case and underscores included.
        /// </summary>
        public int Printer_id { set { AddProperty("Printer_id", value); } }
        public string Printer_name { set { AddProperty("Printer_name", value); } }
        public int? Loop { set { AddProperty("Loop", value); } }
        public int? Unit { set { AddProperty("Unit", value); } }
        public string Address { set { AddProperty("Address", value); } }
        public int? Status { set { AddProperty("Status", value); } }
        public DateTime? Lastused { set { AddProperty("Lastused", value); } }
        public int? Adhref { set { AddProperty("Adhref", value); } }
        public int? Type { set { AddProperty("Type", value); } }
        public bool? Alarms_def { set { AddProperty("Alarms_def", value); } }
        public bool? Results_def { set { AddProperty("Results_def", value); } }
        public bool? Calibration_def { set { AddProperty("Calibration_def", value); } }
    }
}
