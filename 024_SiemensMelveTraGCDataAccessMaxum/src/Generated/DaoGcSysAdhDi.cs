using System;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// This class represents the database table [GcSysAdhDi]. It holds the data of a contextual
    /// view of a table in an instance. When new instances are created, all properties are initialized
    /// with null. When a property is set, the column is considered for any action (e.g. insert or update).
    /// When retrieving data from the database, all read columns are set automatically. Therefore, you can
    /// analyze which fields have been read from the database by evaluating IsReadFromDatabase. No columns
    /// are thereby considered to be used by any action. When a property value is changed, the column is marked
    /// as to being be used.
    /// </summary>
    internal class DaoGcSysAdhDi : DaoGcBase
    {
        /// <summary>
        /// This field starts as an empty string rather than null, so Hrdwr_id reads back non-null
        /// before it is ever set. Reading it does not mark the column as used.
        /// </summary>
        private string _hrdwr_id = "";
        private int? _adhref = null;
        private int? _status = null;
        private bool? _exclusive = null;
        private int? _type = null;
        private int? _chanformat = null;
        private DateTime? _timestamp = null;
        private bool? _value = null;
        private bool? _scanenable = null;
        private int? _scanrate = null;
        private int? _loop = null;
        private int? _unit = null;
        private int? _slot = null;
        private int? _channel = null;

        /// <summary>
        /// Every setter marks its column as used, even when the new value is null or equal to the
        /// old one. Only getters leave the used set untouched. The quoted lowercase names must
        /// match the table's column names.
        /// </summary>
        public string Hrdwr_id { set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }  get { return _hrdwr_id; } }
        public int? Adhref { set { _adhref = value; AddUsedField("adhref"); }  get { return _adhref; } }
        public int? Status { set { _status = value; AddUsedField("status"); }  get { return _status; } }
        public bool? Exclusive { set { _exclusive = value; AddUsedField("exclusive"); }  get { return _exclusive; } }
        public int? Type { set { _type = value; AddUsedField("type"); }  get { return _type; } }
        public int? Chanformat { set { _chanformat = value; AddUsedField("chanformat"); }  get { return _chanformat; } }
        public DateTime? Timestamp { set { _timestamp = value; AddUsedField("timestamp"); }  get { return _timestamp; } }
        public bool? Value { set { _value = value; AddUsedField("value"); }  get { return _value; } }
        public bool? Scanenable { set { _scanenable = value; AddUsedField("scanenable"); }  get { return _scanenable; } }
        public int? Scanrate { set { _scanrate = value; AddUsedField("scanrate"); }  get { return _scanrate; } }
        public int? Loop { set { _loop = value; AddUsedField("loop"); }  get { return _loop; } }
        public int? Unit { set { _unit = value; AddUsedField("unit"); }  get { return _unit; } }
        public int? Slot { set { _slot = value; AddUsedField("slot"); }  get { return _slot; } }
        public int? Channel { set { _channel = value; AddUsedField("channel"); }  get { return _channel; } }

        /// <summary>
        /// Outputs a string that represents the current object, naming the class and its hrdwr_id.
        /// </summary>
        public override string ToString()
        {
            // Only hrdwr_id is put into the text, so two records with the same hrdwr_id print
            // alike.
            return "DaoGcSysAdhDi: " + "hrdwr_id=" + _hrdwr_id + ", " ;
        }
    }
}
