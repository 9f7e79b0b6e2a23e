/*
 * Defines two data-access types with no shared state between them. DaoGcOpcPrimaryKey is filled by
 * assignment: each property setter hands a fixed column name and the assigned value to AddProperty
 * from SelectionKeyBase, so a caller builds a key by setting just the properties it needs.
 * DaoGcParameter holds one parameter record: each setter stores the value in a backing field and
 * then passes the lowercase column name to AddUsedField from DaoGcBase.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;

    /// <summary>
    /// Every property has a setter and no getter, so values can be put into the key but never read
    /// back from it. Each string passed to AddProperty matches its property name exactly, including
    /// casing such as Comm_time and Xmit_count, so renaming a property leaves the string unchanged
    /// and the two must be kept in step by hand.
    /// </summary>
    internal class DaoGcOpcPrimaryKey : SelectionKeyBase
    {
        public int Anlz
        {
            set
            {
                AddProperty(@"Anlz", value);
            }
        }
        public int Application
        {
            set
            {
                AddProperty(@"Application", value);
            }
        }
        public int Stream
        {
            set
            {
                AddProperty(@"Stream", value);
            }
        }
        /// <summary>
        /// A null string is passed through unchanged; nothing here trims or validates it.
        /// </summary>
        public System.String Streamname
        {
            set
            {
                AddProperty(@"Streamname", value);
            }
        }
        /// <summary>
        /// Nullable setters forward null as is, so assigning null still calls AddProperty; only
        /// leaving the property unassigned avoids a call for this column.
        /// </summary>
        public System.Nullable<System.Boolean> Enable
        {
            set
            {
                AddProperty(@"Enable", value);
            }
        }
        public System.Nullable<System.Boolean> Force
        {
            set
            {
                AddProperty(@"Force", value);
            }
        }
        public System.Nullable<System.Int32> Nextstream
        {
            set
            {
                AddProperty(@"Nextstream", value);
            }
        }
        public System.Nullable<System.Int32> Cyclelength
        {
            set
            {
                AddProperty(@"Cyclelength", value);
            }
        }
        public System.Nullable<System.DateTime> Settime
        {
            set
            {
                AddProperty(@"Settime", value);
            }
        }
        public System.Nullable<System.Int32> Runstatus
        {
            set
            {
                AddProperty(@"Runstatus", value);
            }
        }
        public System.Nullable<System.Int32> Alarmstatus
        {
            set
            {
                AddProperty(@"Alarmstatus", value);
            }
        }
        public System.String Alarmmsg
        {
            set
            {
                AddProperty(@"Alarmmsg", value);
            }
        }
        public System.Nullable<System.Int32> Sysalmstatus
        {
            set
            {
                AddProperty(@"Sysalmstatus", value);
            }
        }
        public System.String Sysmsg
        {
            set
            {
                AddProperty(@"Sysmsg", value);
            }
        }
        public System.Nullable<System.Int32> Binversion
        {
            set
            {
                AddProperty(@"Binversion", value);
            }
        }
        public System.Nullable<System.Int32> Numresults
        {
            set
            {
                AddProperty(@"Numresults", value);
            }
        }
        public System.Nullable<System.DateTime> Lastreceived
        {
            set
            {
                AddProperty(@"Lastreceived", value);
            }
        }
        public System.Nullable<System.Int32> Runevent
        {
            set
            {
                AddProperty(@"Runevent", value);
            }
        }
        public System.Nullable<System.Int32> Setalarm
        {
            set
            {
                AddProperty(@"Setalarm", value);
            }
        }
        public System.Nullable<System.Boolean> Changeflag
        {
            set
            {
                AddProperty(@"Changeflag", value);
            }
        }
        public System.Nullable<System.Int32> Comm_time
        {
            set
            {
                AddProperty(@"Comm_time", value);
            }
        }
        public System.Nullable<System.Int32> Xmit_count
        {
            set
            {
                AddProperty(@"Xmit_count", value);
            }
        }
        public System.Nullable<System.Boolean> Localset
        {
            set
            {
                AddProperty(@"Localset", value);
            }
        }
    }

    /// <summary>
    /// Unlike the key class, each property here can be read back. The names sent to AddUsedField
    /// are lowercase while the properties are capitalized: setting Parameter_name sends
    /// "parameter_name".
    /// </summary>
    internal class DaoGcParameter : DaoGcBase
    {
        /// <summary>
        /// Non-nullable ints start at 0, so the getter returns 0 both before and after assigning 0;
        /// only the AddUsedField call records that the value was set.
        /// </summary>
        private System.Int32 _appcontext;

        #region Properties (generated)
        public System.Int32 Appcontext
        {
            get { return _appcontext; }
            set
            {
                // The field is written before AddUsedField runs, so the value is already stored
                // when the column is recorded. Assigning the same property twice calls
                // AddUsedField twice with the same name.
                _appcontext = value;
                AddUsedField(@"appcontext");
            }
        } //0:Appcontext


        private System.Int32 _streamcontext;

        public System.Int32 Streamcontext
        {
            get { return _streamcontext; }
            set
            {
                _streamcontext = value;
                AddUsedField(@"streamcontext");
            }
        } //1:Streamcontext


        private System.Int32 _parameter_id;

        public System.Int32 Parameter_id
        {
            get { return _parameter_id; }
            set
            {
                _parameter_id = value;
                AddUsedField(@"parameter_id");
            }
        } //2:Parameter_id


        private System.String _parameter_name;

        public System.String Parameter_name
        {
            get { return _parameter_name; }
            set
            {
                _parameter_name = value;
                AddUsedField(@"parameter_name");
            }
        } //3:Parameter_name


        private System.String _value;

        public System.String Value
        {
            get { return _value; }
            set
            {
                _value = value;
                AddUsedField(@"value");
            }
        } //4:Value


        /// <summary>
        /// Qid and Qtype start as null rather than 0, so an unset value can be told apart from a
        /// stored zero.
        /// </summary>
        private System.Nullable<System.Int32> _qid = null;

        public System.Nullable<System.Int32> Qid
        {
            get { return _qid; }
            set
            {
                _qid = value;
                AddUsedField(@"qid");
            }
        } //5:Qid


        private System.Nullable<System.Int32> _qtype = null;

        public System.Nullable<System.Int32> Qtype
        {
            get { return _qtype; }
            set
            {
                _qtype = value;
                AddUsedField(@"qtype");
            }
        } //6:Qtype

        #endregion

        /// <summary>
        /// Includes only appcontext, streamcontext and parameter_id, leaving out name, value, qid
        /// and qtype. With values 1, 2 and 3 it returns "DaoGcParameter: appcontext=1,
        /// streamcontext=2, parameter_id=3, ", ending in a comma and space.
        /// </summary>
        public override string ToString()
        {
            return
                "DaoGcParameter: " +
                "appcontext=" + _appcontext.ToString() + ", " +
                "streamcontext=" + _streamcontext.ToString() + ", " +
                "parameter_id=" + _parameter_id.ToString() + ", " +
                "";
        }
    }

}
