/*
 * Holds one row of columns as typed fields. Every property setter stores its value and then calls
 * AddUsedField, inherited from DaoGcBase, with the lowercase column name, while getters only
 * return the stored field. Four columns are plain int and the rest are nullable or string, so
 * unassigned ones read as 0 or null. ToString reports only the four int fields.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Each name string given to AddUsedField is the backing field name without its leading
    /// underscore, and the property name is the same text with its first letter capitalized.
    /// </summary>
    internal class DaoGcExtresult : DaoGcBase
    {
        #region Members

        /// <summary>
        /// The four int fields start at 0, so reading a getter cannot tell an unassigned value from
        /// an assigned zero; assignments are signalled only through the AddUsedField calls in the
        /// setters.
        /// </summary>
        private int _anlz_id = default(Int32);
        private int _remapp = default(Int32);
        private int _remstr = default(Int32);
        private int _resnum = default(Int32);
        /// <summary>
        /// Nullable fields start as null, and assigning null still makes the AddUsedField call, so
        /// an explicit null differs from a field that was never set.
        /// </summary>
        private System.Nullable<Int32> _application_id = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _stream_id = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _result_index = default(System.Nullable<Int32>);
        /// <summary>
        /// The string column also defaults to null rather than an empty string.
        /// </summary>
        private String _result_name = default(System.String);
        private System.Nullable<Int32> _result_type = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _status = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _limitapp = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _limitref = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _adhref = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _scanrate = default(System.Nullable<Int32>);
        /// <summary>
        /// Timestamp is the only date column, held as a nullable DateTime.
        /// </summary>
        private System.Nullable<System.DateTime> _timestamp = default(System.Nullable<System.DateTime>);
        /// <summary>
        /// Saved_value is the only floating-point column, held as a nullable double.
        /// </summary>
        private System.Nullable<Double> _saved_value = default(System.Nullable<Double>);
        private System.Nullable<Int32> _linkapp = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _linkstrm = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _linkref = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _resapp = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _resstrm = default(System.Nullable<Int32>);
        private System.Nullable<Int32> _resref = default(System.Nullable<Int32>);

        #endregion
        #region Public Properties

        /// <summary>
        /// The value is stored before AddUsedField is called, and the call happens on every
        /// assignment, even when the same value is set again; how repeated names are treated is up
        /// to DaoGcBase.
        /// </summary>
        public int Anlz_id
        {
            get { return _anlz_id; }
            set { _anlz_id = value; AddUsedField("anlz_id"); }
        }
        
        public int Remapp
        {
            get { return _remapp; }
            set { _remapp = value; AddUsedField("remapp"); }
        }
        
        public int Remstr
        {
            get { return _remstr; }
            set { _remstr = value; AddUsedField("remstr"); }
        }
        
        public int Resnum
        {
            get { return _resnum; }
            set { _resnum = value; AddUsedField("resnum"); }
        }
        
        /// <summary>
        /// The column name "application_id" is the property name in lowercase, the same pattern as
        /// every other setter here.
        /// </summary>
        public System.Nullable<Int32> Application_id
        {
            get { return _application_id; }
            set { _application_id = value; AddUsedField("application_id"); }
        }
        
        public System.Nullable<Int32> Stream_id
        {
            get { return _stream_id; }
            set { _stream_id = value; AddUsedField("stream_id"); }
        }
        
        public System.Nullable<Int32> Result_index
        {
            get { return _result_index; }
            set { _result_index = value; AddUsedField("result_index"); }
        }
        
        /// <summary>
        /// Assigning null or an empty string both store the value as given and both call
        /// AddUsedField.
        /// </summary>
        public String Result_name
        {
            get { return _result_name; }
            set { _result_name = value; AddUsedField("result_name"); }
        }
        
        public System.Nullable<Int32> Result_type
        {
            get { return _result_type; }
            set { _result_type = value; AddUsedField("result_type"); }
        }
        
        public System.Nullable<Int32> Status
        {
            get { return _status; }
            set { _status = value; AddUsedField("status"); }
        }
        
        public System.Nullable<Int32> Limitapp
        {
            get { return _limitapp; }
            set { _limitapp = value; AddUsedField("limitapp"); }
        }
        
        public System.Nullable<Int32> Limitref
        {
            get { return _limitref; }
            set { _limitref = value; AddUsedField("limitref"); }
        }
        
        public System.Nullable<Int32> Adhref
        {
            get { return _adhref; }
            set { _adhref = value; AddUsedField("adhref"); }
        }
        
        public System.Nullable<Int32> Scanrate
        {
            get { return _scanrate; }
            set { _scanrate = value; AddUsedField("scanrate"); }
        }
        
        /// <summary>
        /// Timestamp's setter records "timestamp" whether the assigned DateTime is a value or null.
        /// </summary>
        public System.Nullable<System.DateTime> Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; AddUsedField("timestamp"); }
        }
        
        public System.Nullable<Double> Saved_value
        {
            get { return _saved_value; }
            set { _saved_value = value; AddUsedField("saved_value"); }
        }
        
        public System.Nullable<Int32> Linkapp
        {
            get { return _linkapp; }
            set { _linkapp = value; AddUsedField("linkapp"); }
        }
        
        public System.Nullable<Int32> Linkstrm
        {
            get { return _linkstrm; }
            set { _linkstrm = value; AddUsedField("linkstrm"); }
        }
        
        public System.Nullable<Int32> Linkref
        {
            get { return _linkref; }
            set { _linkref = value; AddUsedField("linkref"); }
        }
        
        public System.Nullable<Int32> Resapp
        {
            get { return _resapp; }
            set { _resapp = value; AddUsedField("resapp"); }
        }
        
        public System.Nullable<Int32> Resstrm
        {
            get { return _resstrm; }
            set { _resstrm = value; AddUsedField("resstrm"); }
        }
        
        /// <summary>
        /// Resref is the last column, and its setter follows the same store-then-record order as
        /// the others.
        /// </summary>
        public System.Nullable<Int32> Resref
        {
            get { return _resref; }
            set { _resref = value; AddUsedField("resref"); }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Only anlz_id, remapp, remstr and resnum appear. For a fresh object the result is
        /// "DaoGcExtresult: anlz_id=0, remapp=0, remstr=0, resnum=0, " and nullable or string
        /// fields never show.
        /// </summary>
        public override String ToString()
        {
            return "DaoGcExtresult: anlz_id=" + _anlz_id + ", remapp=" + _remapp + ", remstr=" + _remstr + ", resnum=" + _resnum + ", ";
        }
        #endregion

    }
}
