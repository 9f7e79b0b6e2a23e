/*
 * Holds one alarm-handler row as typed fields, one per column. Each property setter stores its
 * value and then passes the matching lower-case column name to AddUsedField, inherited from
 * DaoGcBase. Reading a property has no side effect. ToString describes the record by its two int
 * fields only.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcAlarmhandler : DaoGcBase
    {
        private int _application_id;
        public int Application_id
        {
            get { return _application_id; }
            // Every setter calls AddUsedField after storing, even when the value is unchanged or
            // null, so any assignment at all counts as a use of that column.
            set { _application_id = value; AddUsedField("application_id"); }
        }
        private int _alarm_code;
        public int Alarm_code
        {
            get { return _alarm_code; }
            set { _alarm_code = value; AddUsedField("alarm_code"); }
        }
        /// <summary>
        /// The nullable fields start as null, so an unassigned value stays distinct from false or
        /// 0, while the two int fields default to 0.
        /// </summary>
        private bool? _enable = null;
        public bool? Enable
        {
            get { return _enable; }
            set { _enable = value; AddUsedField("enable"); }
        }
        private int? _programid = null;
        public int? Programid
        {
            get { return _programid; }
            set { _programid = value; AddUsedField("programid"); }
        }
        private string _text;
        public string Text
        {
            get { return _text; }
            set { _text = value; AddUsedField("text"); }
        }
        private bool? _dosetting = null;
        public bool? Dosetting
        {
            get { return _dosetting; }
            set { _dosetting = value; AddUsedField("dosetting"); }
        }
        private int? _doapp = null;
        public int? Doapp
        {
            get { return _doapp; }
            set { _doapp = value; AddUsedField("doapp"); }
        }
        private int? _doref = null;
        public int? Doref
        {
            get { return _doref; }
            set { _doref = value; AddUsedField("doref"); }
        }
        private int? _stream_flag = null;
        public int? Stream_flag
        {
            get { return _stream_flag; }
            set { _stream_flag = value; AddUsedField("stream_flag"); }
        }

        public override string ToString()
        {
           // With application_id 3 and alarm_code 7 this yields "DaoGcAlarmhandler:
           // application_id=3, alarm_code=7, ", with a trailing comma and space, since the final
           // empty string adds nothing.
           return "DaoGcAlarmhandler: " + 
          "application_id=" + _application_id.ToString() + ", " +
          "alarm_code=" + _alarm_code.ToString() + ", " +
          "";
         }   
    }
}
