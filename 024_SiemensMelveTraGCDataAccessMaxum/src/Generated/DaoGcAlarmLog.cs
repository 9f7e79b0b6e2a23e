/*
 * Holds one alarm log record in typed fields. Every property setter also reports a lowercase field
 * name to DaoGcBase through AddUsedField, so the base class learns which columns a caller has
 * assigned. Reading a property records nothing; only assignments count. Fields never assigned keep
 * their defaults: zero for the plain ints, DateTime.MinValue for the post time, and null for the
 * nullable and string ones.
 */
using System;

using Siemens.MelveTra.GC.DataAccess;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Derives from DaoGcBase, which receives the used field names. Each name is the property name
    /// in lowercase with underscores kept, for example Alarm_code reports "alarm_code".
    /// </summary>
    internal class DaoGcAlarmLog : DaoGcBase
    {
        #region Fields

        /// <summary>
        /// Plain int fields default to 0, so an unassigned Appcontext reads 0. Only the record kept
        /// by the setters shows whether 0 was assigned or never set.
        /// </summary>
        private int _appcontext;
        private int _streamcontext;
        private int _alarm_code;
        /// <summary>
        /// Starts at DateTime.MinValue because the type is a non-nullable DateTime, so Post_time
        /// reads MinValue until it is assigned.
        /// </summary>
        private DateTime _post_time = DateTime.MinValue;
        /// <summary>
        /// Nullable fields start null. A setter given null still records the field as used, so
        /// assigned-null and never-assigned differ only in the base class's record.
        /// </summary>
        private Nullable<DateTime> _latest_post_time = null;
        private string _alarm_type;
        private string _user_id;
        private Nullable<Double> _cycle_time = null;
        private Nullable<Int32> _maint_type = null;
        private Nullable<Int32> _status = null;
        private Nullable<Int32> _alarmcount = null;
        private Nullable<Int32> _appref = null;
        private Nullable<Int32> _streamapp = null;
        private Nullable<Int32> _streamref = null;
        private Nullable<DateTime> _check_time = null;
        /// <summary>
        /// Seven string parameters, param3 through param9, each with its own setter that records
        /// its name.
        /// </summary>
        private string _param3;
        private string _param4;
        private string _param5;
        private string _param6;
        private string _param7;
        private string _param8;
        private string _param9;

        #endregion

        #region Properties
        
        public int Appcontext 
        {
            get { return _appcontext; }
            // Every setter works in the same order: store the value, then record the field name.
            // The record is made even when the new value equals the old one.
            set
            {
                _appcontext = value;
                base.AddUsedField("appcontext");
            }
        }
        
        public int Streamcontext 
        {
            get { return _streamcontext; }
            set
            {
                _streamcontext = value;
                base.AddUsedField("streamcontext");
            }
        }
        
        public int Alarm_code 
        {
            get { return _alarm_code; }
            set
            {
                _alarm_code = value;
                base.AddUsedField("alarm_code");
            }
        }

        /// <summary>
        /// Post_time is one of the four properties that ToString prints; the other values set on
        /// this object do not appear in that output.
        /// </summary>
        public DateTime Post_time 
        {
            get { return _post_time; }
            set
            {
                _post_time = value;
                base.AddUsedField("post_time");
            }
        }

        public Nullable<DateTime> Latest_post_time 
        {
            get { return _latest_post_time; }
            set
            {
                _latest_post_time = value;
                base.AddUsedField("latest_post_time");
            }
        }
        
        public string Alarm_type 
        {
            get { return _alarm_type; }
            set
            {
                _alarm_type = value;
                base.AddUsedField("alarm_type");
            }
        }
        
        public string User_id 
        {
            get { return _user_id; }
            set
            {
                _user_id = value;
                base.AddUsedField("user_id");
            }
        }

        public Nullable<Double> Cycle_time 
        {
            get { return _cycle_time; }
            set
            {
                _cycle_time = value;
                base.AddUsedField("cycle_time");
            }
        }

        public Nullable<Int32> Maint_type 
        {
            get { return _maint_type; }
            set
            {
                _maint_type = value;
                base.AddUsedField("maint_type");
            }
        }

        public Nullable<Int32> Status 
        {
            get { return _status; }
            set
            {
                _status = value;
                base.AddUsedField("status");
            }
        }

        public Nullable<Int32> Alarmcount 
        {
            get { return _alarmcount; }
            set
            {
                _alarmcount = value;
                base.AddUsedField("alarmcount");
            }
        }

        public Nullable<Int32> Appref 
        {
            get { return _appref; }
            set
            {
                _appref = value;
                base.AddUsedField("appref");
            }
        }

        public Nullable<Int32> Streamapp 
        {
            get { return _streamapp; }
            set
            {
                _streamapp = value;
                base.AddUsedField("streamapp");
            }
        }

        public Nullable<Int32> Streamref 
        {
            get { return _streamref; }
            set
            {
                _streamref = value;
                base.AddUsedField("streamref");
            }
        }

        public Nullable<DateTime> Check_time 
        {
            get { return _check_time; }
            set
            {
                _check_time = value;
                base.AddUsedField("check_time");
            }
        }

        public string Param3 
        {
            get { return _param3; }
            set
            {
                _param3 = value;
                base.AddUsedField("param3");
            }
        }
        
        public string Param4 
        {
            get { return _param4; }
            set
            {
                _param4 = value;
                base.AddUsedField("param4");
            }
        }
        
        public string Param5 
        {
            get { return _param5; }
            set
            {
                _param5 = value;
                base.AddUsedField("param5");
            }
        }
        
        public string Param6 
        {
            get { return _param6; }
            set
            {
                _param6 = value;
                base.AddUsedField("param6");
            }
        }
        
        public string Param7 
        {
            get { return _param7; }
            set
            {
                _param7 = value;
                base.AddUsedField("param7");
            }
        }
        
        public string Param8 
        {
            get { return _param8; }
            set
            {
                _param8 = value;
                base.AddUsedField("param8");
            }
        }
        
        public string Param9 
        {
            get { return _param9; }
            set
            {
                _param9 = value;
                base.AddUsedField("param9");
            }
        }
        #endregion
     
        #region Conversion Methods
        /// <summary>
        /// Builds a one-line summary from the backing fields of appcontext, streamcontext,
        /// alarm_code and post_time only. It calls no setter, so it records nothing, and it shows
        /// no nullable or string value.
        /// </summary>
        public override string ToString()
        {
            // For values 1, 2 and 3 and an unset post time, the text is "DaoGcAlarmLog:
            // appcontext=1, streamcontext=2, alarm_code=3, post_time=", then DateTime.MinValue
            // formatted in the current culture, then a trailing ", ".
            return
                "DaoGcAlarmLog: "
              + "appcontext=" + _appcontext.ToString() + ", "
              + "streamcontext=" + _streamcontext.ToString() + ", "
              + "alarm_code=" + _alarm_code.ToString() + ", "
              + "post_time=" + _post_time.ToString() + ", "
              + "";
        }

        #endregion
    } // end of class DaoGcAlarmLog

} // end of namespace
