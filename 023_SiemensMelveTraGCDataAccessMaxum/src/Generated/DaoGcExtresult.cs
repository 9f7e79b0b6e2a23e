/*
 * Holds one external-result row for a GC application stream and tracks which of its columns a
 * caller has assigned. Each property setter stores the value in its backing field and then reports
 * a lowercase column name to the inherited AddUsedField. The base class can then tell assigned
 * columns from untouched ones. Getters only return the field, so reading never marks a column as
 * used. Application_id, Stream_id and Result_index are non-nullable and are the only values
 * ToString reports.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcExtresult : DaoGcBase
    {
        /// <summary>
        /// The non-nullable fields default to 0. An object whose setter was never called still
        /// reports 0 here and in ToString, and no AddUsedField call has been made for that column.
        /// </summary>
        private Int32 _application_id;
        public Int32 Application_id
        {
            get { return _application_id; }
            set
            { 
                // The field is assigned before AddUsedField, so the new value is already in place
                // when the base records the column. Every assignment calls AddUsedField, even when
                // the value is unchanged; how the base handles repeated names is up to it.
                _application_id = value;
                base.AddUsedField("application_id");
            }
        }

        private Int32 _stream_id;
        public Int32 Stream_id
        {
            get { return _stream_id; }
            set
            { 
                _stream_id = value;
                // The column name passed is lowercase and differs in case from the property name,
                // so anything in the base that matches on these strings sees the lowercase form.
                base.AddUsedField("stream_id");
            }
        }

        private Int32 _result_index;
        public Int32 Result_index
        {
            get { return _result_index; }
            set
            { 
                _result_index = value;
                base.AddUsedField("result_index");
            }
        }

        /// <summary>
        /// The explicit null initializer equals the default for Nullable&lt;Int32&gt;. A null here
        /// means either "never set" or "set to null", and only the used-field record tells the two
        /// apart.
        /// </summary>
        private Int32? _result_type = null;
        public Int32? Result_type
        {
            get { return _result_type; }
            set
            { 
                _result_type = value;
                base.AddUsedField("result_type");
            }
        }

        private Int32? _status = null;
        public Int32? Status
        {
            get { return _status; }
            set
            { 
                _status = value;
                base.AddUsedField("status");
            }
        }

        /// <summary>
        /// This reference-type field has no initializer, so it starts as null, like the nullable
        /// value fields.
        /// </summary>
        private String _result_name;
        public String Result_name
        {
            get { return _result_name; }
            set
            { 
                _result_name = value;
                base.AddUsedField("result_name");
            }
        }

        private Int32? _anlz_id = null;
        public Int32? Anlz_id
        {
            get { return _anlz_id; }
            set
            { 
                _anlz_id = value;
                base.AddUsedField("anlz_id");
            }
        }

        private Int32? _remapp = null;
        public Int32? Remapp
        {
            get { return _remapp; }
            set
            { 
                _remapp = value;
                base.AddUsedField("remapp");
            }
        }

        private Int32? _remstr = null;
        public Int32? Remstr
        {
            get { return _remstr; }
            set
            { 
                _remstr = value;
                base.AddUsedField("remstr");
            }
        }

        private Int32? _resnum = null;
        public Int32? Resnum
        {
            get { return _resnum; }
            set
            { 
                _resnum = value;
                base.AddUsedField("resnum");
            }
        }

        private String _optimaname;
        public String Optimaname
        {
            get { return _optimaname; }
            set
            { 
                _optimaname = value;
                base.AddUsedField("optimaname");
            }
        }

        private Int32? _limitapp = null;
        public Int32? Limitapp
        {
            get { return _limitapp; }
            set
            { 
                _limitapp = value;
                base.AddUsedField("limitapp");
            }
        }

        private Int32? _limitref = null;
        public Int32? Limitref
        {
            get { return _limitref; }
            set
            { 
                _limitref = value;
                base.AddUsedField("limitref");
            }
        }

        private Int32? _adhref = null;
        public Int32? Adhref
        {
            get { return _adhref; }
            set
            { 
                _adhref = value;
                base.AddUsedField("adhref");
            }
        }

        private Int32? _polltimer = null;
        public Int32? Polltimer
        {
            get { return _polltimer; }
            set
            { 
                _polltimer = value;
                base.AddUsedField("polltimer");
            }
        }

        private Int32? _scanrate = null;
        public Int32? Scanrate
        {
            get { return _scanrate; }
            set
            { 
                _scanrate = value;
                base.AddUsedField("scanrate");
            }
        }

        /// <summary>
        /// Saved_value is the only Double column. Like the other nullable columns, it is null until
        /// assigned.
        /// </summary>
        private Double? _saved_value = null;
        public Double? Saved_value
        {
            get { return _saved_value; }
            set
            { 
                _saved_value = value;
                base.AddUsedField("saved_value");
            }
        }

        private Int32? _linkapp = null;
        public Int32? Linkapp
        {
            get { return _linkapp; }
            set
            { 
                _linkapp = value;
                base.AddUsedField("linkapp");
            }
        }

        private Int32? _linkstrm = null;
        public Int32? Linkstrm
        {
            get { return _linkstrm; }
            set
            { 
                _linkstrm = value;
                base.AddUsedField("linkstrm");
            }
        }

        private Int32? _linkref = null;
        public Int32? Linkref
        {
            get { return _linkref; }
            set
            { 
                _linkref = value;
                base.AddUsedField("linkref");
            }
        }

        private Int32? _resapp = null;
        public Int32? Resapp
        {
            get { return _resapp; }
            set
            { 
                _resapp = value;
                base.AddUsedField("resapp");
            }
        }

        private Int32? _resstrm = null;
        public Int32? Resstrm
        {
            get { return _resstrm; }
            set
            { 
                _resstrm = value;
                base.AddUsedField("resstrm");
            }
        }

        private Int32? _resref = null;
        public Int32? Resref
        {
            get { return _resref; }
            set
            { 
                _resref = value;
                base.AddUsedField("resref");
            }
        }

        /// <summary>
        /// Reports only the three non-nullable values, each followed by ", ", so the string ends
        /// with a separator. For a fresh object it reads "DaoGcExtresult: application_id=0,
        /// stream_id=0, result_index=0, ". None of the other columns appear, and neither does
        /// whether any column was marked as used.
        /// </summary>
        public override String ToString() 
        {
            return "DaoGcExtresult: " + "application_id=" + _application_id.ToString() + ", " + "stream_id=" + _stream_id.ToString() + ", " + "result_index=" + _result_index.ToString() + ", ";
       }
    }
}
