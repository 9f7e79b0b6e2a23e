/*
 * Holds the values of one channel in private backing fields. Every setter stores the value and
 * then reports a lower-case field name to the inherited AddUsedField, so the instance records
 * which fields were assigned. Getters only return the stored field and record nothing. ToString
 * reports just the three plain int identifiers.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Maxum;

//************************************************************* 
// Code Generated with Maxum Data Access Objects Generator
//*************************************************************


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Unlike the key class, which has only setters, each property here has a getter and a setter
    /// backed by its own field.
    /// </summary>
    internal class DaoGcChannel : DaoGcBase
    {
        /// <summary>
        /// These three non-nullable ints read as 0 until assigned. A getter cannot tell an unset id
        /// from a real 0; only the AddUsedField calls show whether the setter ran.
        /// </summary>
        private int _application_id;
        private int _method_id;
        private int _channel;
        /// <summary>
        /// The explicit null initialisers give the same value these nullable fields would get by
        /// default.
        /// </summary>
        private Nullable<Int32> _detectorapp = null;
        private Nullable<Int32> _detectorref = null;
        private Nullable<Int32> _trace_id = null;
        private Nullable<Boolean> _enable = null;
        private Nullable<Double> _sample_rate = null;
        private Nullable<Double> _acquisition_delay = null;
        /// <summary>
        /// String fields have no initialiser and therefore start as null.
        /// </summary>
        private string _meas_units;
        private Nullable<Double> _multiplier = null;
        private Nullable<Double> _run_duration = null;
        private Nullable<Double> _balance_limit = null;
        private string _devtype;
        private Nullable<Int32> _xmit_enable = null;
        private Nullable<Int32> _full_unzip = null;
        private Nullable<Int32> _full_results = null;
        private Nullable<Boolean> _new_blends = null;
        private Nullable<Boolean> _unzip_needed = null;
        private Nullable<Boolean> _apply_baseline = null;

        #region Public Properties
        public int Application_id
        {
            get 
            {
                // Reading does not call AddUsedField, so only assignments mark a field.
                return _application_id;
            }
            set 
            {
                _application_id = value;
                // The value is stored before the field is marked. The name is lower case
                // ("application_id"), while the key class above passes "Application_id" for the
                // matching property.
                this.AddUsedField("application_id");
            }
        }
        public int Method_id
        {
            get 
            {
                return _method_id;
            }
            set 
            {
                _method_id = value;
                this.AddUsedField("method_id");
            }
        }
        public int Channel
        {
            get 
            {
                return _channel;
            }
            set 
            {
                _channel = value;
                this.AddUsedField("channel");
            }
        }
        public Nullable<Int32> Detectorapp
        {
            get 
            {
                return _detectorapp;
            }
            set 
            {
                _detectorapp = value;
                this.AddUsedField("detectorapp");
            }
        }
        public Nullable<Int32> Detectorref
        {
            get 
            {
                return _detectorref;
            }
            set 
            {
                _detectorref = value;
                this.AddUsedField("detectorref");
            }
        }
        public Nullable<Int32> Trace_id
        {
            get 
            {
                return _trace_id;
            }
            set 
            {
                _trace_id = value;
                this.AddUsedField("trace_id");
            }
        }
        public Nullable<Boolean> Enable
        {
            get 
            {
                return _enable;
            }
            set 
            {
                // Assigning null still marks "enable" as used. A null that was set and one never
                // set return the same value from the getter but differ in whether AddUsedField was
                // called.
                _enable = value;
                this.AddUsedField("enable");
            }
        }
        public Nullable<Double> Sample_rate
        {
            get 
            {
                return _sample_rate;
            }
            set 
            {
                _sample_rate = value;
                this.AddUsedField("sample_rate");
            }
        }
        public Nullable<Double> Acquisition_delay
        {
            get 
            {
                return _acquisition_delay;
            }
            set 
            {
                _acquisition_delay = value;
                this.AddUsedField("acquisition_delay");
            }
        }
        public string Meas_units
        {
            get 
            {
                return _meas_units;
            }
            set 
            {
                _meas_units = value;
                this.AddUsedField("meas_units");
            }
        }
        public Nullable<Double> Multiplier
        {
            get 
            {
                return _multiplier;
            }
            set 
            {
                _multiplier = value;
                this.AddUsedField("multiplier");
            }
        }
        public Nullable<Double> Run_duration
        {
            get 
            {
                return _run_duration;
            }
            set 
            {
                _run_duration = value;
                this.AddUsedField("run_duration");
            }
        }
        public Nullable<Double> Balance_limit
        {
            get 
            {
                return _balance_limit;
            }
            set 
            {
                _balance_limit = value;
                this.AddUsedField("balance_limit");
            }
        }
        /// <summary>
        /// A string field, passed through unchanged. Empty and null are both stored as given.
        /// </summary>
        public string Devtype
        {
            get 
            {
                return _devtype;
            }
            set 
            {
                _devtype = value;
                this.AddUsedField("devtype");
            }
        }
        /// <summary>
        /// Declared as a nullable int, while Enable is a nullable bool. The names alone do not show
        /// which type a flag field uses.
        /// </summary>
        public Nullable<Int32> Xmit_enable
        {
            get 
            {
                return _xmit_enable;
            }
            set 
            {
                _xmit_enable = value;
                this.AddUsedField("xmit_enable");
            }
        }
        public Nullable<Int32> Full_unzip
        {
            get 
            {
                return _full_unzip;
            }
            set 
            {
                _full_unzip = value;
                this.AddUsedField("full_unzip");
            }
        }
        public Nullable<Int32> Full_results
        {
            get 
            {
                return _full_results;
            }
            set 
            {
                _full_results = value;
                this.AddUsedField("full_results");
            }
        }
        public Nullable<Boolean> New_blends
        {
            get 
            {
                return _new_blends;
            }
            set 
            {
                _new_blends = value;
                this.AddUsedField("new_blends");
            }
        }
        public Nullable<Boolean> Unzip_needed
        {
            get 
            {
                return _unzip_needed;
            }
            set 
            {
                _unzip_needed = value;
                this.AddUsedField("unzip_needed");
            }
        }
        public Nullable<Boolean> Apply_baseline
        {
            get 
            {
                return _apply_baseline;
            }
            set 
            {
                _apply_baseline = value;
                this.AddUsedField("apply_baseline");
            }
        }
        #endregion

        /// <summary>
        /// Builds the text from the three identifier fields only. None of the nullable or string
        /// fields appear in it.
        /// </summary>
        public override string ToString()
        {
            // For application_id 1, method_id 2 and channel 3, this returns "DaoGcChannel:
            // application_id=1, method_id=2, channel=3, ", ending with the separator that follows
            // the last value.
            return "DaoGcChannel: application_id=" + _application_id.ToString() + ", " +  "method_id=" + _method_id.ToString() + ", " +  "channel=" + _channel.ToString() + ", " +  "";
        }
    }
}
