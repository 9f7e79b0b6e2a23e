/*
 * Holds one record's column values as typed properties and tracks which columns were assigned.
 * Every setter stores its value in a backing field and then reports the lowercase column name to
 * AddUsedField, inherited from DaoGcBase. Getters report nothing, so reading a property never
 * marks a column as used. Nullable fields start as null, which lets an unset optional column be
 * told apart from zero or false. ToString identifies the record by application_id and id alone.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcAppdo : DaoGcBase 
    {
        #region private variables

        /// <summary>
        /// _application_id and _id are plain ints, so they default to 0 rather than null when never
        /// set; these two fields are the only values ToString prints.
        /// </summary>
        private int _application_id;
        private int _id;
        /// <summary>
        /// The explicit null initializers match the default for nullable types, so a getter read
        /// before any assignment returns null.
        /// </summary>
        private int?  _ezid = null;
        private string _name;
        private int?  _io_status = null;
        private bool?  _enable = null;
        private string _hrdwr_id;
        private bool?  _value = null;
        private bool?  _readback = null;
        private string _text0;
        private string _text1;
        private int?  _limitapp = null;
        private int?  _limitref = null;
        private int?  _hrdwrapp = null;
        private int?  _hrdwrref = null;
        private int?  _auto_offtime = null;
        private int?  _timerref = null;
        private bool?  _startupvalue = null;
        private bool?  _use_startupvalue = null;
        private bool?  _injection = null;

        #endregion

        public int Application_id
        {
            get { return _application_id; }
            // Each assignment calls AddUsedField, even when the new value equals the old one or is
            // null, so repeated sets report the same name again.
            set { _application_id = value; AddUsedField("application_id"); }
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; AddUsedField("id"); }
        }

        public int? Ezid
        {
            get { return _ezid; }
            set { _ezid = value; AddUsedField("ezid"); }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; AddUsedField("name"); }
        }

        public int? Io_status
        {
            get { return _io_status; }
            set { _io_status = value; AddUsedField("io_status"); }
        }

        public bool? Enable
        {
            get { return _enable; }
            set { _enable = value; AddUsedField("enable"); }
        }

        public string Hrdwr_id
        {
            get { return _hrdwr_id; }
            set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
        }

        public bool? Value
        {
            get { return _value; }
            // The string passed is the lowercase column name, not the property name, so renaming
            // the property leaves the reported name unchanged.
            set { _value = value; AddUsedField("value"); }
        }

        public bool? Readback
        {
            get { return _readback; }
            set { _readback = value; AddUsedField("readback"); }
        }

        public string Text0
        {
            get { return _text0; }
            set { _text0 = value; AddUsedField("text0"); }
        }

        public string Text1
        {
            get { return _text1; }
            set { _text1 = value; AddUsedField("text1"); }
        }

        public int? Limitapp
        {
            get { return _limitapp; }
            set { _limitapp = value; AddUsedField("limitapp"); }
        }

        public int? Limitref
        {
            get { return _limitref; }
            set { _limitref = value; AddUsedField("limitref"); }
        }

        public int? Hrdwrapp
        {
            get { return _hrdwrapp; }
            set { _hrdwrapp = value; AddUsedField("hrdwrapp"); }
        }

        public int? Hrdwrref
        {
            get { return _hrdwrref; }
            set { _hrdwrref = value; AddUsedField("hrdwrref"); }
        }

        public int? Auto_offtime
        {
            get { return _auto_offtime; }
            set { _auto_offtime = value; AddUsedField("auto_offtime"); }
        }

        public int? Timerref
        {
            get { return _timerref; }
            set { _timerref = value; AddUsedField("timerref"); }
        }

        public bool? Startupvalue
        {
            get { return _startupvalue; }
            set { _startupvalue = value; AddUsedField("startupvalue"); }
        }

        public bool? Use_startupvalue
        {
            get { return _use_startupvalue; }
            set { _use_startupvalue = value; AddUsedField("use_startupvalue"); }
        }

        public bool? Injection
        {
            get { return _injection; }
            set { _injection = value; AddUsedField("injection"); }
        }

        #region object basics
        /// <summary>
        /// String representation for object of class DaoGcAppdo which identifies the database record.
        /// <returns>A String.</returns>
        /// </summary>
        public override string ToString()
        {
            // Only the two non-nullable identifying fields appear. For example, application_id 3
            // and id 7 yield "DaoGcAppdo: application_id=3, id=7, ", keeping the trailing comma
            // and space.
            return ("DaoGcAppdo: application_id=" + _application_id.ToString() + ", id=" + _id.ToString() + ", "); 
        }

        #endregion
    }
}
