/*
 * Holds one record of digital output tag data as nullable fields and records each assignment by
 * column name. Every setter stores its value and then calls AddUsedField with the lowercase column
 * name, so the base class learns which columns a caller actually set, including ones set to null.
 * Getters record nothing. ToString reports only the hardware identifier.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Digital Out Tags
    /// </summary>
    internal class DaoGcSysDo : DaoGcBase
    {
        /// <summary>
        /// Starts as an empty string, unlike the other fields, so a fresh instance prints as
        /// "DaoGcSysDo: hrdwr_id=, ".
        /// </summary>
        private string _hrdwr_id = "";
        /// <summary>
        /// Null means the value was not assigned; only the setter, not this initial value,
        /// registers the column as used.
        /// </summary>
        private int? _adhref = null;
        private int? _status = null;
        private bool? _exclusive = null;
        private int? _type = null;
        private int? _chanformat = null;
        private bool? _value = null;
        private int? _pulse_duration = null;
        private int? _pulse_polarity_neg = null;
        private int? _dotimerref = null;
        private bool? _use_failsafe = null;
        private bool? _failsafe_value = null;
        private int? _scanrate = null;

        /// <summary>
        /// Channel Hardware Identifier
        /// </summary>
        public string Hrdwr_id { 
            get { return _hrdwr_id; }
            // Stores the value first, then registers "hrdwr_id" as used. Every setter below
            // follows the same pattern, so assigning null still marks the column.
            set { _hrdwr_id = value; AddUsedField ("hrdwr_id"); } 
        }
        /// <summary>
        /// Tag Address Reference
        /// </summary>
        public int? Adhref { 
            get { return _adhref; }
            set { _adhref = value; AddUsedField ("adhref"); } 
        }
        /// <summary>
        /// Current Color Tag State
        /// </summary>
        public int? Status { 
            get { return _status; }
            set { _status = value; AddUsedField ("status"); } 
        }
        /// <summary>
        /// Exclusive Ownership
        /// </summary>
        public bool? Exclusive { 
            get { return _exclusive; }
            set { _exclusive = value; AddUsedField ("exclusive"); } 
        }
        /// <summary>
        /// MODE_READ or MODE_WRITE
        /// </summary>
        public int? Type { 
            get { return _type; }
            set { _type = value; AddUsedField ("type"); } 
        }
        /// <summary>
        /// EU value when DO is TRUE
        /// </summary>
        public int? Chanformat { 
            get { return _chanformat; }
            set { _chanformat = value; AddUsedField ("chanformat"); } 
        }
        public bool? Value { 
            get { return _value; }
            set { _value = value; AddUsedField ("value"); } 
        }
        /// <summary>
        /// How long does the pulse last (in milliseconds)
        /// </summary>
        public int? Pulse_duration { 
            get { return _pulse_duration; }
            set { _pulse_duration = value; AddUsedField ("pulse_duration"); } 
        }
        public int? Pulse_polarity_neg { 
            get { return _pulse_polarity_neg; }
            set { _pulse_polarity_neg = value; AddUsedField ("pulse_polarity_neg"); } 
        }
        public int? Dotimerref { 
            get { return _dotimerref; }
            set { _dotimerref = value; AddUsedField ("dotimerref"); } 
        }
        /// <summary>
        /// Use_failsafe and Failsafe_value are separate columns; setting one does not register the
        /// other as used.
        /// </summary>
        public bool? Use_failsafe { 
            get { return _use_failsafe; }
            set { _use_failsafe = value; AddUsedField ("use_failsafe"); } 
        }
        public bool? Failsafe_value { 
            get { return _failsafe_value; }
            set { _failsafe_value = value; AddUsedField ("failsafe_value"); } 
        }
        /// <summary>
        /// Scan Rate
        /// </summary>
        public int? Scanrate { 
            get { return _scanrate; }
            set { _scanrate = value; AddUsedField ("scanrate"); } 
        }

        public override string ToString ()  {
            // Only the hardware identifier appears, and the trailing separator is kept: with
            // Hrdwr_id = "X1" the result is "DaoGcSysDo: hrdwr_id=X1, ".
            String str = "DaoGcSysDo: hrdwr_id=" + _hrdwr_id.ToString () + ", ";
            return str;
        }
    }
}
