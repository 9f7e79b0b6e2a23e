/*
 * Builds a selection key for DVI digital-output rows by recording named values through
 * AddProperty, inherited from SelectionKeyBase. Each property is write-only and forwards its value
 * under a name spelled exactly like the property, capitals included. Only the properties a caller
 * assigns are passed on, so the key can narrow a lookup by any mix of these columns.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSysDviDoPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Set-only: nothing here can read a value back, so the base class holds the only copy.
        /// </summary>
        public string Hrdwr_id
        {
            set { this.AddProperty("Hrdwr_id", value); }
        }

        /// <summary>
        /// Every value type is nullable, so assigning null still passes the name to AddProperty
        /// with a null value.
        /// </summary>
        public int? Adhref
        {
            set { this.AddProperty("Adhref", value); }
        }

        public int? Status
        {
            set { this.AddProperty("Status", value); }
        }

        public bool? Exclusive
        {
            set { this.AddProperty("Exclusive", value); }
        }

        public int? Type
        {
            set { this.AddProperty("Type", value); }
        }

        public int? Chanformat
        {
            set { this.AddProperty("Chanformat", value); }
        }

        public System.DateTime? Timestamp
        {
            set { this.AddProperty("Timestamp", value); }
        }

        public bool? Value
        {
            set { this.AddProperty("Value", value); }
        }

        public int? Pulse_duration
        {
            set { this.AddProperty("Pulse_duration", value); }
        }

        public int? Pulse_polarity_neg
        {
            set { this.AddProperty("Pulse_polarity_neg", value); }
        }

        public int? Dotimerref
        {
            set { this.AddProperty("Dotimerref", value); }
        }

        public int? Scanrate
        {
            set { this.AddProperty("Scanrate", value); }
        }

        public int? Dvi_id
        {
            set { this.AddProperty("Dvi_id", value); }
        }
    }
}
