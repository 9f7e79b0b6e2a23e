/*
 * Holds one row of the statistics monitor table as a data object derived from DaoGcBase. Each
 * public property wraps a private field: the setter stores the value and then calls AddUsedField
 * with the field's name, and the getter returns the stored value unchanged. A caller can therefore
 * fill in only the columns it needs, and the names passed to AddUsedField mark which properties
 * have been assigned since the object was created. No property checks or converts its value, and
 * ToString reports only the id.
 */
using System;
using Siemens.MelveTra.DataAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// General Constants Statistics Monitor Table
    /// </summary>
    internal class DaoGcStatmon : DaoGcBase
    {
        // 
        // Variables
        //         
        private int id;                         // Numeric identifier for monitor
        /// <summary>
        /// Every nullable field starts as null. A getter alone cannot tell a field that was never
        /// set from one that was set to null; only the AddUsedField call made by the setter
        /// separates the two cases.
        /// </summary>
        private int? status_option = null;      // Calculation option
        private int? streamapp = null;          // Application to get value from
        private int? streamref = null;          // Reference value for monitor
        private string sourcekey = null;        // Unique key for monitor
        private int? sourceattribute = null;    // Attribute to monitor
        private string name = null;             // Readable monitor name
        private double? current_value = null;   // Current sample value
        private DateTime? current_time = null;  // TIme of the last sample
        private int? current_status = null;     // Data QUality of last sample
        private int? scan_option = null;        // Scan Option
        private int? action = null;             // Action to take on alarm at mean type
        private int? max_values = null;         // Total number of values
        /// <summary>
        /// The three byte arrays and report have no initializer, but as reference types they also
        /// start as null.
        /// </summary>
        private byte[] binvalues;               // Array of values
        private byte[] bintimes;                // Array of times
        private byte[] binstatus;               // Array of data quality
        private int? counter = null;            // Current position in array
        private int? num_values = null;         // Number of samples
        private double? mean = null;            // Mean of data
        private double? stdev = null;           // Standard deviation
        private double? rangehi = null;         // High confidence limit 
        private double? rangelo = null;         // Low Confidence Limit
        private string report;                  // Report Method
        private int? paramoffset = null;
    
        //
        // Properties (and helpers)
        //
        public int Id
        {
            // Id is a non-nullable int, so before this setter runs the getter returns 0 and
            // ToString prints id=0. Assigning 0 explicitly gives the same value but also calls
            // AddUsedField("id").
            set
            {
                this.id = value;
                this.AddUsedField("id");
            }
            get
            {
                return this.id;
            }
        }
        public int? Status_option
        {
            // Each setter in this class assigns first and then calls AddUsedField. It does so for
            // every value, including null, and on every repeat assignment, so setting
            // Status_option twice passes "status_option" to AddUsedField twice. The string literal
            // is the lower-case field name and must be changed along with the field if either is
            // renamed.
            set
            {
                this.status_option = value;
                this.AddUsedField("status_option");
            }
            get
            {
                return this.status_option;
            }
        }
        public int? Streamapp
        {
            set
            {
                this.streamapp = value;
                this.AddUsedField("streamapp");
            }
            get
            {
                return this.streamapp;
            }
        }
        public int? Streamref
        {
            set
            {
                this.streamref = value;
                this.AddUsedField("streamref");
            }
            get
            {
                return this.streamref;
            }
        }
        public string Sourcekey
        {
            set
            {
                this.sourcekey = value;
                this.AddUsedField("sourcekey");
            }
            get
            {
                return this.sourcekey;
            }
        }
        public int? Sourceattribute
        {
            set
            {
                this.sourceattribute = value;
                this.AddUsedField("sourceattribute");
            }
            get
            {
                return this.sourceattribute;
            }
        }
        public string Name
        {
            set
            {
                this.name = value;
                this.AddUsedField("name");
            }
            get
            {
                return this.name;
            }
        }
        /// <summary>
        /// Current_value, Current_time and Current_status are separate properties, so assigning one
        /// neither changes nor records the other two; each must be set on its own.
        /// </summary>
        public double? Current_value
        {
            set
            {
                this.current_value = value;
                this.AddUsedField("current_value");
            }
            get
            {
                return this.current_value;
            }
        }
        public DateTime? Current_time
        {
            set
            {
                this.current_time = value;
                this.AddUsedField("current_time");
            }
            get
            {
                return this.current_time;
            }
        }
        public int? Current_status
        {
            set
            {
                this.current_status = value;
                this.AddUsedField("current_status");
            }
            get
            {
                return this.current_status;
            }
        }
        public int? Scan_option
        {
            set
            {
                this.scan_option = value;
                this.AddUsedField("scan_option");
            }
            get
            {
                return this.scan_option;
            }
        }
        public int? Action
        {
            set
            {
                this.action = value;
                this.AddUsedField("action");
            }
            get
            {
                return this.action;
            }
        }
        public int? Max_values
        {
            set
            {
                this.max_values = value;
                this.AddUsedField("max_values");
            }
            get
            {
                return this.max_values;
            }
        }
        public byte[] Binvalues
        {
            // The array is stored and returned by reference, not copied. Code holding it can
            // change its bytes later without any setter running and without another AddUsedField
            // call. Assign the property again to pass "binvalues" to AddUsedField once more.
            // Bintimes and Binstatus below behave the same way.
            set
            {
                this.binvalues = value;
                this.AddUsedField("binvalues");
            }
            get
            {
                return this.binvalues;
            }
        }
        public byte[] Bintimes
        {
            set
            {
                this.bintimes = value;
                this.AddUsedField("bintimes");
            }
            get
            {
                return this.bintimes;
            }
        }
        public byte[] Binstatus
        {
            set
            {
                this.binstatus = value;
                this.AddUsedField("binstatus");
            }
            get
            {
                return this.binstatus;
            }
        }
        public int? Counter
        {
            set
            {
                this.counter = value;
                this.AddUsedField("counter");
            }
            get
            {
                return this.counter;
            }
        }
        public int? Num_values
        {
            set
            {
                this.num_values = value;
                this.AddUsedField("num_values");
            }
            get
            {
                return this.num_values;
            }
        }
        /// <summary>
        /// Mean, Stdev, Rangehi and Rangelo are stored exactly as given. Nothing here computes them
        /// from the value, time or status arrays, or checks that Rangelo is below Rangehi.
        /// </summary>
        public double? Mean
        {
            set
            {
                this.mean = value;
                this.AddUsedField("mean");
            }
            get
            {
                return this.mean;
            }
        }
        public double? Stdev
        {
            set
            {
                this.stdev = value;
                this.AddUsedField("stdev");
            }
            get
            {
                return this.stdev;
            }
        }
        public double? Rangehi
        {
            set
            {
                this.rangehi = value;
                this.AddUsedField("rangehi");
            }
            get
            {
                return this.rangehi;
            }
        }
        public double? Rangelo
        {
            set
            {
                this.rangelo = value;
                this.AddUsedField("rangelo");
            }
            get
            {
                return this.rangelo;
            }
        }
        public string Report
        {
            set
            {
                this.report = value;
                this.AddUsedField("report");
            }
            get
            {
                return this.report;
            }
        }
        /// <summary>
        /// Paramoffset, like Status_option, passes its lower-case field name to AddUsedField after
        /// storing the value, including when the value is null.
        /// </summary>
        public int? Paramoffset
        {
            set
            {
                this.paramoffset = value;
                this.AddUsedField("paramoffset");
            }
            get
            {
                return this.paramoffset;
            }
        }

        /// <summary>
        /// Only id appears, so two objects with the same id give the same text whatever their other
        /// fields hold. For id 5 the result is "DaoGcStatmon: id=5, ", including the trailing comma
        /// and space.
        /// </summary>
        public override string ToString()
        {
            return "DaoGcStatmon: id=" + this.id.ToString() + ", ";
        }
    }
}
