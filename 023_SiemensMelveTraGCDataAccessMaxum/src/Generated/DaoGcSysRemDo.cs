/*
 * Holds one row of column values as nullable properties backed by private fields, and records
 * which columns a caller has assigned: every setter stores the value and then passes the column's
 * lower-case name to AddUsedField from DaoGcBase, while getters record nothing. Field initializers
 * do not go through the setters, so a fresh object reports no used columns until properties are
 * assigned.
 */
#region Using Directives
using System;
#endregion


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// DataObject class for table GC_SYS_REM_DO
    /// </summary>
    internal class DaoGcSysRemDo : DaoGcBase
    {
        /// <summary>
        /// Starts as an empty string rather than null, unlike the other string fields _rem_hrdwr_id
        /// and _linkref, so Hrdwr_id reads as "" until assigned.
        /// </summary>
        private System.String _hrdwr_id = "";
        /// <summary>
        /// The nullable fields start as null, so an unset column can be told apart from a stored 0
        /// or false.
        /// </summary>
        private System.Nullable<int> _adhref = default(System.Nullable<int>);
        private System.Nullable<int> _status = default(System.Nullable<int>);
        private System.Nullable<bool> _exclusive = default(System.Nullable<bool>);
        private System.Nullable<int> _type = default(System.Nullable<int>);
        private System.Nullable<int> _chanformat = default(System.Nullable<int>);
        private System.Nullable<bool> _value = default(System.Nullable<bool>);
        private System.Nullable<int> _pulse_duration = default(System.Nullable<int>);
        private System.Nullable<int> _pulse_polarity_neg = default(System.Nullable<int>);
        private System.Nullable<int> _dotimerref = default(System.Nullable<int>);
        private System.Nullable<bool> _use_failsafe = default(System.Nullable<bool>);
        private System.Nullable<bool> _failsafe_value = default(System.Nullable<bool>);
        private System.Nullable<int> _scanrate = default(System.Nullable<int>);
        private System.String _rem_hrdwr_id = default(System.String);
        private System.Nullable<int> _rem_name = default(System.Nullable<int>);
        private System.String _linkref = default(System.String);

        public System.String Hrdwr_id
        {
            get { return _hrdwr_id; }
            // Assigning null still calls AddUsedField, so a column is marked as used by the
            // assignment itself, not by holding a value.
            set { _hrdwr_id = value; this.AddUsedField("hrdwr_id"); }
        }

        public System.Nullable<int> Adhref
        {
            get { return _adhref; }
            set { _adhref = value; this.AddUsedField("adhref"); }
        }

        public System.Nullable<int> Status
        {
            get { return _status; }
            set { _status = value; this.AddUsedField("status"); }
        }

        public System.Nullable<bool> Exclusive
        {
            get { return _exclusive; }
            set { _exclusive = value; this.AddUsedField("exclusive"); }
        }

        public System.Nullable<int> Type
        {
            get { return _type; }
            set { _type = value; this.AddUsedField("type"); }
        }

        public System.Nullable<int> Chanformat
        {
            get { return _chanformat; }
            set { _chanformat = value; this.AddUsedField("chanformat"); }
        }

        public System.Nullable<bool> Value
        {
            get { return _value; }
            // For example, setting Status to 3 and then Value to true calls AddUsedField with
            // "status" and then "value", while every other column keeps its initial value and is
            // never passed to AddUsedField.
            set { _value = value; this.AddUsedField("value"); }
        }

        public System.Nullable<int> Pulse_duration
        {
            get { return _pulse_duration; }
            set { _pulse_duration = value; this.AddUsedField("pulse_duration"); }
        }

        public System.Nullable<int> Pulse_polarity_neg
        {
            get { return _pulse_polarity_neg; }
            set { _pulse_polarity_neg = value; this.AddUsedField("pulse_polarity_neg"); }
        }

        public System.Nullable<int> Dotimerref
        {
            get { return _dotimerref; }
            set { _dotimerref = value; this.AddUsedField("dotimerref"); }
        }

        public System.Nullable<bool> Use_failsafe
        {
            get { return _use_failsafe; }
            set { _use_failsafe = value; this.AddUsedField("use_failsafe"); }
        }

        public System.Nullable<bool> Failsafe_value
        {
            get { return _failsafe_value; }
            set { _failsafe_value = value; this.AddUsedField("failsafe_value"); }
        }

        public System.Nullable<int> Scanrate
        {
            get { return _scanrate; }
            set { _scanrate = value; this.AddUsedField("scanrate"); }
        }

        public System.String Rem_hrdwr_id
        {
            get { return _rem_hrdwr_id; }
            set { _rem_hrdwr_id = value; this.AddUsedField("rem_hrdwr_id"); }
        }

        public System.Nullable<int> Rem_name
        {
            get { return _rem_name; }
            set { _rem_name = value; this.AddUsedField("rem_name"); }
        }

        /// <summary>
        /// The name passed to AddUsedField is lower case, unlike the capitalised names the primary
        /// key class passes to AddProperty.
        /// </summary>
        public System.String Linkref
        {
            get { return _linkref; }
            set { _linkref = value; this.AddUsedField("linkref"); }
        }

        /// <summary>
        /// Only hrdwr_id is reported: with Hrdwr_id set to "A1" the result is "DaoGcSysRemDo:
        /// hrdwr_id=A1, ", and with null the concatenation treats it as empty, giving
        /// "DaoGcSysRemDo: hrdwr_id=, ".
        /// </summary>
        public override string ToString()
        {
            return ("DaoGcSysRemDo: " +
                "hrdwr_id=" + _hrdwr_id + ", " +
            "");
        }
    }
}
