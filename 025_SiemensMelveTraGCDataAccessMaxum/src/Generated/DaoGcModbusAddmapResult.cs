/*
 * Holds one Modbus address-mapping row as a data access object. Each property has a private
 * backing field, and every setter stores the value and then reports a lowercase column name to
 * AddUsedField in DaoGcBase, so the object tracks which columns a caller has assigned. Getters
 * only return the backing field and record nothing. Values from field initializers bypass the
 * setters, so they are not reported as used until a property is set. ToString gives a short label
 * holding just the Modbus address.
 */
using System;
using Siemens.MelveTra.DataAccess.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Data access object for Modbus address mapping
    /// </summary>
    internal class DaoGcModbusAddmapResult : DaoGcBase
    {
        /// <summary>
        /// Non-nullable ints such as _modbus_address, _anlz, _application, _stream and _result
        /// default to 0, so a row never assigned reads as address 0 rather than null.
        /// </summary>
        private int _modbus_address;
        /// <summary>
        /// The explicit = null initializers match the default for int? and change nothing.
        /// </summary>
        private int? _slave_address = null;
        private int? _slave_address2 = null;
        /// <summary>
        /// Strings without an initializer start as null.
        /// </summary>
        private string _deviceref;
        private int? _ref_index = null;
        private string _host_tagname;
        private string _description;
        private string _data_type;
        private int _anlz;
        private int _application;
        private int _stream;
        private int _result;
        private int? _scale_factor = null;
        private int? _bad_value = null;
        private string _value;
        /// <summary>
        /// _value_type alone starts as an empty string, so Value_type returns "" rather than null
        /// when it was never assigned.
        /// </summary>
        private string _value_type = "";
        private string _initvalue;
        /// <summary>
        /// As a bool?, _configure can hold true, false or an unset null.
        /// </summary>
        private bool? _configure = null;
        private int? _write_offset = null;
        private int? _binref = null;
        private int? _euhiref = null;
        private int? _euhi_address = null;
        /// <summary>
        /// Modbus address
        /// </summary>
        public int Modbus_address
        {
            get { return _modbus_address; }
            // The value is stored before AddUsedField is called. The name passed is lowercase,
            // unlike the capitalized names the selection key uses.
            set { _modbus_address = value; AddUsedField("modbus_address"); }
        }
        /// <summary>
        /// Slave address
        /// </summary>
        public int? Slave_address
        {
            get { return _slave_address; }
            // Nullable setters report the column even when null is assigned, so clearing a field
            // on purpose still marks it as used.
            set { _slave_address = value; AddUsedField("slave_address"); }
        }
        /// <summary>
        /// Slave address 2
        /// </summary>
        public int? Slave_address2
        {
            get { return _slave_address2; }
            set { _slave_address2 = value; AddUsedField("slave_address2"); }
        }
        /// <summary>
        /// Device reference
        /// </summary>
        public string Deviceref
        {
            get { return _deviceref; }
            set { _deviceref = value; AddUsedField("deviceref"); }
        }
        /// <summary>
        /// Reference index
        /// </summary>
        public int? Ref_index
        {
            get { return _ref_index; }
            set { _ref_index = value; AddUsedField("ref_index"); }
        }
        /// <summary>
        /// Tagname in host system
        /// </summary>
        public string Host_tagname
        {
            get { return _host_tagname; }
            set { _host_tagname = value; AddUsedField("host_tagname"); }
        }
        /// <summary>
        /// Tag description
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; AddUsedField("description"); }
        }
        /// <summary>
        /// Tag data (value) type
        /// </summary>
        public string Data_type
        {
            get { return _data_type; }
            set { _data_type = value; AddUsedField("data_type"); }
        }
        /// <summary>
        /// Analyzer
        /// </summary>
        public int Anlz
        {
            get { return _anlz; }
            set { _anlz = value; AddUsedField("anlz"); }
        }
        /// <summary>
        /// Application
        /// </summary>
        public int Application
        {
            get { return _application; }
            set { _application = value; AddUsedField("application"); }
        }
        /// <summary>
        /// Stream
        /// </summary>
        public int Stream
        {
            get { return _stream; }
            set { _stream = value; AddUsedField("stream"); }
        }
        /// <summary>
        /// Result
        /// </summary>
        public int Result
        {
            get { return _result; }
            set { _result = value; AddUsedField("result"); }
        }
        /// <summary>
        /// Scale factor
        /// </summary>
        public int? Scale_factor
        {
            get { return _scale_factor; }
            set { _scale_factor = value; AddUsedField("scale_factor"); }
        }
        /// <summary>
        /// Bad value indicator
        /// </summary>
        public int? Bad_value
        {
            get { return _bad_value; }
            set { _bad_value = value; AddUsedField("bad_value"); }
        }
        /// <summary>
        /// Value
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; AddUsedField("value"); }
        }
        /// <summary>
        /// Value type
        /// </summary>
        public string Value_type
        {
            get { return _value_type; }
            // Assigning null here replaces the empty-string default, and the column is still
            // reported as used.
            set { _value_type = value; AddUsedField("value_type"); }
        }
        /// <summary>
        /// Initial value
        /// </summary>
        public string Initvalue
        {
            get { return _initvalue; }
            set { _initvalue = value; AddUsedField("initvalue"); }
        }
        /// <summary>
        /// Configured flag
        /// </summary>
        public bool? Configure
        {
            get { return _configure; }
            set { _configure = value; AddUsedField("configure"); }
        }
        /// <summary>
        /// Writing offset
        /// </summary>
        public int? Write_offset
        {
            get { return _write_offset; }
            set { _write_offset = value; AddUsedField("write_offset"); }
        }
        /// <summary>
        /// Binary reference
        /// </summary>
        public int? Binref
        {
            get { return _binref; }
            set { _binref = value; AddUsedField("binref"); }
        }
        /// <summary>
        /// EU high reference
        /// </summary>
        public int? Euhiref
        {
            get { return _euhiref; }
            // Euhiref and Euhi_address exist only on this result type; the selection key has no
            // setters for them.
            set { _euhiref = value; AddUsedField("euhiref"); }
        }
        /// <summary>
        /// EU high address
        /// </summary>
        public int? Euhi_address
        {
            get { return _euhi_address; }
            set { _euhi_address = value; AddUsedField("euhi_address"); }
        }
        /// <summary>
        /// Overrides object.ToString with a text meant for logging or debugging.
        /// </summary>
        public override string ToString()
        {
            // Only the Modbus address goes into the text, and the string ends with a trailing ",
            // ". For example, address 40001 gives "DaoGcModbusAddmapResult: modbus_address=40001,
            // ".
            return "DaoGcModbusAddmapResult: modbus_address=" + _modbus_address.ToString() + ", ";
        }
    }
}
