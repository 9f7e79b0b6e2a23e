using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    ///<summary>
    /// Primary key needed to load data from table 'gc_sys_adh_do'.
    ///</summary>
    internal class DaoGcSysAdhDoPrimaryKey : SelectionKeyBase
    {
#region Properties
        /// <summary>
        /// must not be null
        /// </summary>
        public string Hrdwr_id
        {
            // Setter-only: each assignment hands this name and the value to AddProperty. A filter
            // therefore takes part only when its setter is called, and nothing here can read the
            // value back.
            set { AddProperty("Hrdwr_id", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Adhref
        {
            // Assigning null still calls AddProperty for this name, with a null value.
            set { AddProperty("Adhref", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Status
        {
            set { AddProperty("Status", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public bool? Exclusive
        {
            set { AddProperty("Exclusive", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Type
        {
            set { AddProperty("Type", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Chanformat
        {
            set { AddProperty("Chanformat", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public DateTime? Timestamp
        {
            // The names passed are the property names as spelled here, not the lowercase column
            // names. Renaming a property leaves its key string unchanged, so keep the two in step.
            set { AddProperty("Timestamp", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public bool? Value
        {
            set { AddProperty("Value", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Pulse_duration
        {
            set { AddProperty("Pulse_duration", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Pulse_polarity_neg
        {
            set { AddProperty("Pulse_polarity_neg", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Dotimerref
        {
            set { AddProperty("Dotimerref", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Scanrate
        {
            set { AddProperty("Scanrate", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Unit
        {
            set { AddProperty("Unit", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Loop
        {
            set { AddProperty("Loop", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Slot
        {
            set { AddProperty("Slot", value); }
        }
        /// <summary>
        /// nullable
        /// </summary>
        public int? Channel
        {
            set { AddProperty("Channel", value); }
        }
#endregion
    }
}
