/*
 * Holds one alarm-handler record as typed fields. Each property setter reports its column name to
 * DaoGcBase through AddUsedField, so the base keeps track of which columns have been assigned.
 * Getters only return the stored value. The nullable fields start as null, while application_id
 * and alarm_code start at zero and are the only values shown by ToString.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;

    internal class DaoGcAlarmhandler : DaoGcBase
    {
        /// <summary>
        /// Non-nullable, so an unassigned value reads as 0 and can be told apart from an explicit 0
        /// only through the used-field record.
        /// </summary>
        private int _application_id;
        private int _alarm_code;
        private bool? _enable = null;
        private int? _programid = null;
        private string _text;
        private bool? _dosetting = null;
        private int? _doapp = null;
        private int? _doref = null;
        private int? _stream_flag = null;

        public int Application_id
        {
            get
            {
                return this._application_id;
            }
            set
            {
                this._application_id = value;
                // Every assignment is recorded, even one that repeats the current value or sets
                // null, since no comparison is made before AddUsedField.
                base.AddUsedField("application_id");
            }
        }

        public int Alarm_code
        {
            get
            {
                return this._alarm_code;
            }
            set
            {
                this._alarm_code = value;
                base.AddUsedField("alarm_code");
            }
        }

        public bool? Enable
        {
            get
            {
                return this._enable;
            }
            set
            {
                this._enable = value;
                // Three-state value: null, true or false; assigning null still registers the
                // column.
                base.AddUsedField("enable");
            }
        }

        public int? Programid
        {
            get
            {
                return this._programid;
            }
            set
            {
                this._programid = value;
                base.AddUsedField("programid");
            }
        }

        public string Text
        {
            get
            {
                return this._text;
            }
            set
            {
                this._text = value;
                base.AddUsedField("text");
            }
        }

        public bool? Dosetting
        {
            get
            {
                return this._dosetting;
            }
            set
            {
                this._dosetting = value;
                base.AddUsedField("dosetting");
            }
        }

        public int? Doapp
        {
            get
            {
                return this._doapp;
            }
            set
            {
                this._doapp = value;
                base.AddUsedField("doapp");
            }
        }

        public int? Doref
        {
            get
            {
                return this._doref;
            }
            set
            {
                this._doref = value;
                base.AddUsedField("doref");
            }
        }

        public int? Stream_flag
        {
            get
            {
                return this._stream_flag;
            }
            set
            {
                this._stream_flag = value;
                base.AddUsedField("stream_flag");
            }
        }

        public override string ToString()
        {
            // Only application_id and alarm_code are printed, followed by a trailing separator;
            // for example values 5 and 12 give "DaoGcAlarmhandler: application_id=5,
            // alarm_code=12, ".
            return string.Concat(new object[] { "DaoGcAlarmhandler: application_id=", this._application_id, ", alarm_code=", this._alarm_code, ", " });
        }
    }
}
