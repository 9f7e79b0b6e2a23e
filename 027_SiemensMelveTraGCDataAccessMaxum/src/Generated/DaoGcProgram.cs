/*
 * Holds one GcProgram record's column values in private fields behind read/write properties. Every
 * setter first stores the value and then calls AddUsedField of DaoGcBase with the column name in
 * lower case, so the base class hears of each assignment while getters only read the field. Code
 * that fills an instance must go through the setters, since writing a backing field directly skips
 * the AddUsedField call.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcProgram : DaoGcBase
    {
        /// <summary>
        /// Each AddUsedField string is the property name in lower case, written out separately from
        /// the property itself, so a rename must change both.
        /// </summary>
        public int Appcontext
        {
            get { return _appcontext; }
            set { _appcontext = value; AddUsedField("appcontext"); }
        }
        /// <summary>
        /// Non-nullable fields start at 0 or null, so reading 0 from Id or Appcontext does not show
        /// whether the setter ran; only the AddUsedField call in the setter marks that.
        /// </summary>
        private int _appcontext;

        public int Id
        {
            get { return _id; }
            set { _id = value; AddUsedField("id"); }
        }
        private int _id;

        public int Instance
        {
            get { return _instance; }
            set { _instance = value; AddUsedField("instance"); }
        }
        private int _instance;

        public string Streamcontext
        {
            get { return _streamcontext; }
            set { _streamcontext = value; AddUsedField("streamcontext"); }
        }
        private string _streamcontext;

        public int? Runstream
        {
            get { return _runstream; }
            set { _runstream = value; AddUsedField("runstream"); }
        }
        /// <summary>
        /// The explicit null only repeats the default for int?, so an unassigned Runstream reads
        /// null, which stays distinct from an assigned 0.
        /// </summary>
        private int? _runstream = null;

        public string Name
        {
            get { return _name; }
            set { _name = value; AddUsedField("name"); }
        }
        private string _name;

        public string Iargs
        {
            get { return _iargs; }
            set { _iargs = value; AddUsedField("iargs"); }
        }
        private string _iargs;

        public string Rargs
        {
            get { return _rargs; }
            set { _rargs = value; AddUsedField("rargs"); }
        }
        private string _rargs;

        public int? Max_exec_time
        {
            get { return _max_exec_time; }
            set { _max_exec_time = value; AddUsedField("max_exec_time"); }
        }
        private int? _max_exec_time = null;

        /// <summary>
        /// Enable has three states: null when unassigned or set to null, and true or false
        /// otherwise.
        /// </summary>
        public bool? Enable
        {
            get { return _enable; }
            set { _enable = value; AddUsedField("enable"); }
        }
        private bool? _enable = null;

        public int? Status
        {
            get { return _status; }
            set { _status = value; AddUsedField("status"); }
        }
        private int? _status = null;

        public int? Pgmfunction
        {
            get { return _pgmfunction; }
            set { _pgmfunction = value; AddUsedField("pgmfunction"); }
        }
        private int? _pgmfunction = null;

        public int? Dbfunction
        {
            get { return _dbfunction; }
            set { _dbfunction = value; AddUsedField("dbfunction"); }
        }
        private int? _dbfunction = null;

        public int? Exec_type
        {
            get { return _exec_type; }
            set { _exec_type = value; AddUsedField("exec_type"); }
        }
        private int? _exec_type = null;

        /// <summary>
        /// The array is stored and returned by reference, so changing its elements after assignment
        /// alters this object's data without another AddUsedField call.
        /// </summary>
        public byte[] Pcode
        {
            get { return _pcode; }
            set { _pcode = value; AddUsedField("pcode"); }
        }
        private byte[] _pcode;

        public byte[] Scode
        {
            get { return _scode; }
            set { _scode = value; AddUsedField("scode"); }
        }
        private byte[] _scode;

        public int? Overrun_option
        {
            get { return _overrun_option; }
            set { _overrun_option = value; AddUsedField("overrun_option"); }
        }
        private int? _overrun_option = null;

        public int? Debug_option
        {
            get { return _debug_option; }
            set { _debug_option = value; AddUsedField("debug_option"); }
        }
        private int? _debug_option = null;

        public int? Runmethod
        {
            get { return _runmethod; }
            set { _runmethod = value; AddUsedField("runmethod"); }
        }
        private int? _runmethod = null;

        public int? Program_delay
        {
            get { return _program_delay; }
            set { _program_delay = value; AddUsedField("program_delay"); }
        }
        private int? _program_delay = null;

        public DateTime? Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; AddUsedField("timestamp"); }
        }
        private DateTime? _timestamp = null;

        public string Formula
        {
            get { return _formula; }
            set { _formula = value; AddUsedField("formula"); }
        }
        private string _formula;

        /// <summary>
        /// Only the three key fields appear, each followed by a comma and a space; with appcontext
        /// 1, id 5 and instance 0 the result is "DaoGcProgram: appcontext=1, id=5, instance=0, ".
        /// </summary>
        public override System.String ToString()
        {
            return "DaoGcProgram: " + "appcontext=" + _appcontext.ToString() + ", id=" + _id.ToString() + ", instance=" + _instance.ToString() + ", ";
        }
    }
}
