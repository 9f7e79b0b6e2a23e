/*
 * Holds one row of values for a data object built on DaoGcBase. Each property keeps its value in a
 * private backing field, and its setter also calls AddUsedField with the lower-case column name,
 * so the object records which columns a caller has assigned. Reading a property records nothing;
 * only assignment does, even when the value is null or equals the current one. ToString reports
 * only the hardware id.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSysRemDi : DaoGcBase
    {
        #region Field Access

        /// <summary>
        /// Starts as an empty string, not null, unlike _rem_hrdwr_id and _linkref, so ToString has
        /// a value to use before the property is set.
        /// </summary>
        private string _hrdwr_id = "";
        /// <summary>
        /// Hrdwr_id
        /// </summary>
        public string Hrdwr_id
        {
            get { return _hrdwr_id; }
            set
            {
                _hrdwr_id = value;
                // The recorded column name is the lower-case form of the property name, and every
                // setter follows this pattern, so a new column needs both a backing field and a
                // matching AddUsedField call.
                AddUsedField("hrdwr_id");            }
        }

        private System.Nullable<System.Int32> _adhref = null;
        /// <summary>
        /// Adhref
        /// </summary>
        public System.Nullable<System.Int32> Adhref
        {
            get { return _adhref; }
            set
            {
                _adhref = value;
                AddUsedField("adhref");            }
        }

        private System.Nullable<System.Int32> _status = null;
        /// <summary>
        /// Status
        /// </summary>
        public System.Nullable<System.Int32> Status
        {
            get { return _status; }
            set
            {
                _status = value;
                AddUsedField("status");            }
        }

        private System.Nullable<System.Boolean> _exclusive = null;
        /// <summary>
        /// Exclusive
        /// </summary>
        public System.Nullable<System.Boolean> Exclusive
        {
            get { return _exclusive; }
            set
            {
                _exclusive = value;
                AddUsedField("exclusive");            }
        }

        private System.Nullable<System.Int32> _type = null;
        /// <summary>
        /// Type
        /// </summary>
        public System.Nullable<System.Int32> Type
        {
            get { return _type; }
            set
            {
                _type = value;
                AddUsedField("type");            }
        }

        private System.Nullable<System.Int32> _chanformat = null;
        /// <summary>
        /// Chanformat
        /// </summary>
        public System.Nullable<System.Int32> Chanformat
        {
            get { return _chanformat; }
            set
            {
                _chanformat = value;
                AddUsedField("chanformat");            }
        }

        /// <summary>
        /// A nullable DateTime lets the timestamp stay null until it is assigned, and assigning it
        /// records the column like every other setter.
        /// </summary>
        private System.Nullable<System.DateTime> _timestamp = null;
        /// <summary>
        /// Timestamp
        /// </summary>
        public System.Nullable<System.DateTime> Timestamp
        {
            get { return _timestamp; }
            set
            {
                _timestamp = value;
                AddUsedField("timestamp");            }
        }

        /// <summary>
        /// This is a nullable Boolean, so null marks it as unset in the field, but once it is
        /// assigned, even to null, the setter still records the column.
        /// </summary>
        private System.Nullable<System.Boolean> _value = null;
        /// <summary>
        /// Value
        /// </summary>
        public System.Nullable<System.Boolean> Value
        {
            get { return _value; }
            set
            {
                _value = value;
                AddUsedField("value");            }
        }

        private System.Nullable<System.Boolean> _scanenable = null;
        /// <summary>
        /// Scanenable
        /// </summary>
        public System.Nullable<System.Boolean> Scanenable
        {
            get { return _scanenable; }
            set
            {
                _scanenable = value;
                AddUsedField("scanenable");            }
        }

        private System.Nullable<System.Int32> _scanrate = null;
        /// <summary>
        /// Scanrate
        /// </summary>
        public System.Nullable<System.Int32> Scanrate
        {
            get { return _scanrate; }
            set
            {
                _scanrate = value;
                AddUsedField("scanrate");            }
        }

        /// <summary>
        /// Has no initializer, so this field and _linkref start as null rather than as an empty
        /// string.
        /// </summary>
        private string _rem_hrdwr_id;
        /// <summary>
        /// Rem_hrdwr_id
        /// </summary>
        public string Rem_hrdwr_id
        {
            get { return _rem_hrdwr_id; }
            set
            {
                _rem_hrdwr_id = value;
                AddUsedField("rem_hrdwr_id");            }
        }

        private System.Nullable<System.Int32> _rem_name = null;
        /// <summary>
        /// Rem_name
        /// </summary>
        public System.Nullable<System.Int32> Rem_name
        {
            get { return _rem_name; }
            set
            {
                _rem_name = value;
                AddUsedField("rem_name");            }
        }

        private string _linkref;
        /// <summary>
        /// Linkref
        /// </summary>
        public string Linkref
        {
            get { return _linkref; }
            set
            {
                _linkref = value;
                AddUsedField("linkref");            }
        }

        #endregion Field Access

        #region Code

        /// <summary>
        /// Builds the text from the type name and the hardware id only. For Hrdwr_id "A7" it
        /// returns "DaoGcSysRemDi: hrdwr_id=A7, " with a trailing comma and space. With the default
        /// empty id it returns "DaoGcSysRemDi: hrdwr_id=, ".
        /// </summary>
        public override string ToString()
        {
            return "DaoGcSysRemDi: hrdwr_id="+_hrdwr_id.ToString() + ", " ;
        }

        #endregion
    }
}
