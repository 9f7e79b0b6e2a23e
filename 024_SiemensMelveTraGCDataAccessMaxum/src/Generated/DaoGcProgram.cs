/*
 * Holds one program record in memory: each property keeps its value in a private field and, on
 * every assignment, reports a lower-case field name to AddUsedField inherited from DaoGcBase, so
 * the set of reported fields grows only through the setters. Fields never assigned keep their
 * defaults: zero for the int fields and null for strings, byte arrays and nullable values.
 * ToString describes the record by appcontext, id and instance only.
 */
using System;
using Siemens.MelveTra.Orm;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcProgram : DaoGcBase
    {
        /// <summary>
        /// Appcontext, Id and Instance are not nullable, so an unassigned record reads 0 for each,
        /// which the getters cannot tell apart from an explicit 0.
        /// </summary>
        private int _appcontext;
        public int Appcontext { get { return _appcontext; } set { _appcontext = value; AddUsedField("appcontext"); } }
        private int _id;
        public int Id { get { return _id; } set { _id = value; AddUsedField("id"); } }
        private int _instance;
        public int Instance { get { return _instance; } set { _instance = value; AddUsedField("instance"); } }
        private string _streamcontext;
        public string Streamcontext { get { return _streamcontext; } set { _streamcontext = value; AddUsedField("streamcontext"); } }
        /// <summary>
        /// Nullable fields start at null, and a setter call with null still calls AddUsedField, so
        /// assigning null reports the field just as a real value does.
        /// </summary>
        private int? _runstream = null;
        public int? Runstream { get { return _runstream; } set { _runstream = value; AddUsedField("runstream"); } }
        private string _name;
        public string Name { get { return _name; } set { _name = value; AddUsedField("name"); } }
        private string _iargs;
        public string Iargs { get { return _iargs; } set { _iargs = value; AddUsedField("iargs"); } }
        private string _rargs;
        public string Rargs { get { return _rargs; } set { _rargs = value; AddUsedField("rargs"); } }
        private int? _max_exec_time = null;
        public int? Max_exec_time { get { return _max_exec_time; } set { _max_exec_time = value; AddUsedField("max_exec_time"); } }
        private bool? _enable = null;
        public bool? Enable { get { return _enable; } set { _enable = value; AddUsedField("enable"); } }
        private int? _status = null;
        public int? Status { get { return _status; } set { _status = value; AddUsedField("status"); } }
        private int? _pgmfunction = null;
        public int? Pgmfunction { get { return _pgmfunction; } set { _pgmfunction = value; AddUsedField("pgmfunction"); } }
        private int? _dbfunction = null;
        public int? Dbfunction { get { return _dbfunction; } set { _dbfunction = value; AddUsedField("dbfunction"); } }
        private byte[] _pcode;
        /// <summary>
        /// The setter stores the array reference as given, so later changes made to the caller's
        /// array also show through Pcode.
        /// </summary>
        public byte[] Pcode { get { return _pcode; } set { _pcode = value; AddUsedField("pcode"); } }
        private byte[] _scode;
        public byte[] Scode { get { return _scode; } set { _scode = value; AddUsedField("scode"); } }
        private int? _overrun_option = null;
        public int? Overrun_option { get { return _overrun_option; } set { _overrun_option = value; AddUsedField("overrun_option"); } }
        private int? _debug_option = null;
        public int? Debug_option { get { return _debug_option; } set { _debug_option = value; AddUsedField("debug_option"); } }
        private int? _runmethod = null;
        public int? Runmethod { get { return _runmethod; } set { _runmethod = value; AddUsedField("runmethod"); } }
        private DateTime? _timestamp = null;
        public DateTime? Timestamp { get { return _timestamp; } set { _timestamp = value; AddUsedField("timestamp"); } }

        public override string ToString()
        {
            // For example, appcontext 2, id 15 and instance 1 give "DaoGcProgram: appcontext=2,
            // id=15, instance=1, ".
            return "DaoGcProgram: appcontext=" + _appcontext.ToString() + ", id=" + _id.ToString() + ", instance=" + _instance.ToString() + ", " ;
        }
    }
}
