/*
 * Holds one result row as typed fields, and each field is exposed through a property whose setter
 * stores the value and then reports a fixed lowercase name to AddUsedField, which it inherits from
 * DaoGcBase. Getters only read the backing field and record nothing, so the recorded names grow
 * only through assignments, in the order the setters run. The first three integers are plain int
 * and start at 0. Every other value is nullable or a string and starts as null until it is
 * assigned. ToString prints only those first three integers.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    
    
    internal class DaoGcResult : DaoGcBase
    {
        
        /// <summary>
        /// Because this is a non-nullable int, an instance whose Application_id was never set still
        /// reads 0 through the getter, the same as an explicit 0. Only the AddUsedField call made
        /// by the setter marks the difference.
        /// </summary>
        private int _application_id;
        
        private int _stream_id;
        
        private int _result_index;
        
        /// <summary>
        /// An explicit default(Nullable&lt;int&gt;) leaves the field null, the same as having no
        /// initializer. The getter returns null both before any assignment and after an explicit
        /// null is assigned, so the getter alone cannot tell these two cases apart.
        /// </summary>
        private System.Nullable<int> _peakid = default(System.Nullable<int>);
        
        private System.Nullable<int> _result_type = default(System.Nullable<int>);
        
        private System.Nullable<int> _status = default(System.Nullable<int>);
        
        private System.Nullable<int> _method_id = default(System.Nullable<int>);
        
        private System.Nullable<int> _channel = default(System.Nullable<int>);
        
        private System.Nullable<int> _program_id = default(System.Nullable<int>);
        
        /// <summary>
        /// String fields have no initializer and start null. An assigned empty string is stored as
        /// is and stays distinct from null.
        /// </summary>
        private string _result_name;
        
        private string _value_units;
        
        /// <summary>
        /// DateTime values are stored exactly as passed, with no conversion of Kind and no rounding
        /// done in this class.
        /// </summary>
        private System.Nullable<System.DateTime> _cycle_runtime = default(System.Nullable<System.DateTime>);
        
        private System.Nullable<double> _buffered_value = default(System.Nullable<double>);
        
        private System.Nullable<System.DateTime> _saved_time = default(System.Nullable<System.DateTime>);
        
        private System.Nullable<double> _saved_value = default(System.Nullable<double>);
        
        private System.Nullable<int> _limitapp = default(System.Nullable<int>);
        
        private System.Nullable<int> _limitref = default(System.Nullable<int>);
        
        private System.Nullable<int> _aoapp = default(System.Nullable<int>);
        
        private System.Nullable<int> _aoref = default(System.Nullable<int>);
        
        private System.Nullable<int> _logval = default(System.Nullable<int>);
        
        private System.Nullable<int> _trtval = default(System.Nullable<int>);
        
        private System.Nullable<double> _host_euhi = default(System.Nullable<double>);
        
        private System.Nullable<int> _decimal_places = default(System.Nullable<int>);
        
        private System.Nullable<int> _doapp = default(System.Nullable<int>);
        
        private System.Nullable<int> _doref = default(System.Nullable<int>);
        
        private System.Nullable<double> _compare_value = default(System.Nullable<double>);
        
        private System.Nullable<double> _compare_margin = default(System.Nullable<double>);
        
        private System.Nullable<double> _compare_dev_percent = default(System.Nullable<double>);
        
        private System.Nullable<int> _compare_state = default(System.Nullable<int>);
        
        private System.Nullable<double> _compare_max_drift = default(System.Nullable<double>);
        
        private string _compare_ref_comp_name;
        
        private System.Nullable<int> _pgmval = default(System.Nullable<int>);
        
        /// <summary>
        /// Every property follows the same order: assign the field, then record the name. By the
        /// time AddUsedField runs, the new value can already be read through the getter.
        /// </summary>
        public int Application_id {
            get {
                return this._application_id;
            }
            set {
                this._application_id = value;
				// The recorded name is a literal written into the setter and does not depend on
				// the property name. Renaming the property leaves "application_id" unchanged, and
				// editing the literal changes what is recorded.
				this.AddUsedField("application_id");
            }
        }
        
        public int Stream_id {
            get {
                return this._stream_id;
            }
            set {
                this._stream_id = value;
				// Assigning the same value twice still calls AddUsedField each time, because the
				// setter never compares the new value with the old one.
				this.AddUsedField("stream_id");
            }
        }
        
        public int Result_index {
            get {
                return this._result_index;
            }
            set {
                this._result_index = value;
				this.AddUsedField("result_index");
            }
        }
        
        public System.Nullable<int> Peakid {
            get {
                return this._peakid;
            }
            set {
                this._peakid = value;
				// Assigning null still records "peakid", so an explicit null is marked as used in
				// the same way as a real number.
				this.AddUsedField("peakid");
            }
        }
        
        public System.Nullable<int> Result_type {
            get {
                return this._result_type;
            }
            set {
                this._result_type = value;
				this.AddUsedField("result_type");
            }
        }
        
        public System.Nullable<int> Status {
            get {
                return this._status;
            }
            set {
                this._status = value;
				this.AddUsedField("status");
            }
        }
        
        public System.Nullable<int> Method_id {
            get {
                return this._method_id;
            }
            set {
                this._method_id = value;
				this.AddUsedField("method_id");
            }
        }
        
        public System.Nullable<int> Channel {
            get {
                return this._channel;
            }
            set {
                this._channel = value;
				this.AddUsedField("channel");
            }
        }
        
        public System.Nullable<int> Program_id {
            get {
                return this._program_id;
            }
            set {
                this._program_id = value;
				this.AddUsedField("program_id");
            }
        }
        
        /// <summary>
        /// Any string, including null or empty, is stored without trimming or length checks.
        /// </summary>
        public string Result_name {
            get {
                return this._result_name;
            }
            set {
                this._result_name = value;
				this.AddUsedField("result_name");
            }
        }
        
        public string Value_units {
            get {
                return this._value_units;
            }
            set {
                this._value_units = value;
				this.AddUsedField("value_units");
            }
        }
        
        public System.Nullable<System.DateTime> Cycle_runtime {
            get {
                return this._cycle_runtime;
            }
            set {
                this._cycle_runtime = value;
				this.AddUsedField("cycle_runtime");
            }
        }
        
        /// <summary>
        /// Buffered_value and Saved_value are independent fields. Setting one never updates the
        /// other, and Saved_time is not stamped when Saved_value changes.
        /// </summary>
        public System.Nullable<double> Buffered_value {
            get {
                return this._buffered_value;
            }
            set {
                this._buffered_value = value;
				this.AddUsedField("buffered_value");
            }
        }
        
        public System.Nullable<System.DateTime> Saved_time {
            get {
                return this._saved_time;
            }
            set {
                this._saved_time = value;
				this.AddUsedField("saved_time");
            }
        }
        
        public System.Nullable<double> Saved_value {
            get {
                return this._saved_value;
            }
            set {
                this._saved_value = value;
				this.AddUsedField("saved_value");
            }
        }
        
        /// <summary>
        /// The paired values Limitapp/Limitref, Aoapp/Aoref and Doapp/Doref are each set on their
        /// own. Nothing here requires both members of a pair to be set together, so one can be
        /// recorded while the other stays null and unrecorded.
        /// </summary>
        public System.Nullable<int> Limitapp {
            get {
                return this._limitapp;
            }
            set {
                this._limitapp = value;
				this.AddUsedField("limitapp");
            }
        }
        
        public System.Nullable<int> Limitref {
            get {
                return this._limitref;
            }
            set {
                this._limitref = value;
				this.AddUsedField("limitref");
            }
        }
        
        public System.Nullable<int> Aoapp {
            get {
                return this._aoapp;
            }
            set {
                this._aoapp = value;
				this.AddUsedField("aoapp");
            }
        }
        
        public System.Nullable<int> Aoref {
            get {
                return this._aoref;
            }
            set {
                this._aoref = value;
				this.AddUsedField("aoref");
            }
        }
        
        public System.Nullable<int> Logval {
            get {
                return this._logval;
            }
            set {
                this._logval = value;
				this.AddUsedField("logval");
            }
        }
        
        public System.Nullable<int> Trtval {
            get {
                return this._trtval;
            }
            set {
                this._trtval = value;
				this.AddUsedField("trtval");
            }
        }
        
        /// <summary>
        /// Host_euhi is kept as a raw double with no range check. A negative value, NaN or infinity
        /// would be stored and recorded like any other number.
        /// </summary>
        public System.Nullable<double> Host_euhi {
            get {
                return this._host_euhi;
            }
            set {
                this._host_euhi = value;
				this.AddUsedField("host_euhi");
            }
        }
        
        /// <summary>
        /// Decimal_places is stored as given. Nothing in this class clamps it or uses it to round
        /// Buffered_value, Saved_value or the compare values.
        /// </summary>
        public System.Nullable<int> Decimal_places {
            get {
                return this._decimal_places;
            }
            set {
                this._decimal_places = value;
				this.AddUsedField("decimal_places");
            }
        }
        
        public System.Nullable<int> Doapp {
            get {
                return this._doapp;
            }
            set {
                this._doapp = value;
				this.AddUsedField("doapp");
            }
        }
        
        public System.Nullable<int> Doref {
            get {
                return this._doref;
            }
            set {
                this._doref = value;
				this.AddUsedField("doref");
            }
        }
        
        /// <summary>
        /// The four compare doubles are stored raw, and none is derived from the others here. For
        /// example, setting Compare_value to 10.0 and Compare_margin to 0.5 leaves
        /// Compare_dev_percent untouched and null unless it is set on its own.
        /// </summary>
        public System.Nullable<double> Compare_value {
            get {
                return this._compare_value;
            }
            set {
                this._compare_value = value;
				this.AddUsedField("compare_value");
            }
        }
        
        public System.Nullable<double> Compare_margin {
            get {
                return this._compare_margin;
            }
            set {
                this._compare_margin = value;
				this.AddUsedField("compare_margin");
            }
        }
        
        public System.Nullable<double> Compare_dev_percent {
            get {
                return this._compare_dev_percent;
            }
            set {
                this._compare_dev_percent = value;
				this.AddUsedField("compare_dev_percent");
            }
        }
        
        /// <summary>
        /// Compare_state is a plain nullable int. This class gives no meaning to its numbers and
        /// accepts any value, including negatives.
        /// </summary>
        public System.Nullable<int> Compare_state {
            get {
                return this._compare_state;
            }
            set {
                this._compare_state = value;
				this.AddUsedField("compare_state");
            }
        }
        
        public System.Nullable<double> Compare_max_drift {
            get {
                return this._compare_max_drift;
            }
            set {
                this._compare_max_drift = value;
				this.AddUsedField("compare_max_drift");
            }
        }
        
        /// <summary>
        /// The reference name is stored as passed. Nothing here checks that it matches any other
        /// field, such as Result_name.
        /// </summary>
        public string Compare_ref_comp_name {
            get {
                return this._compare_ref_comp_name;
            }
            set {
                this._compare_ref_comp_name = value;
				this.AddUsedField("compare_ref_comp_name");
            }
        }
        
        /// <summary>
        /// Pgmval follows the same store-then-record pattern as the rest. Its recorded name
        /// "pgmval" is the last one that any setter in this class can add.
        /// </summary>
        public System.Nullable<int> Pgmval {
            get {
                return this._pgmval;
            }
            set {
                this._pgmval = value;
				this.AddUsedField("pgmval");
            }
        }
        
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Only the three non-nullable integers appear, each followed by a separator. For
            // example, 3, 7 and 0 produce "DaoGcResult: application_id=3, stream_id=7,
            // result_index=0, ". Because no nullable or string field is read, this never depends
            // on which optional fields were set.
            return ("DaoGcResult: "
                        + (("application_id=" + this._application_id.ToString() 
                        + (", stream_id=" + (this._stream_id.ToString() + (", result_index=" + (this._result_index.ToString() + ", ")))))));
        }
    }
}
