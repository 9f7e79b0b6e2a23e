/*
 * Holds one Modbus address-map row as a data object derived from DaoGcBase, with a private backing
 * field for each column. Each property setter stores the value and then passes a lower-case column
 * name to AddUsedField, so the names passed follow which columns were assigned. Getters only read
 * the fields and report nothing. Columns that are never assigned keep their initial values and
 * make no AddUsedField call.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;

    internal class DaoGcModbusAddmap : DaoGcBase
    {
        /// <summary>
        /// Non-nullable int fields like this one start at 0 when never assigned, so a value of 0
        /// cannot by itself be told apart from unset; only the AddUsedField call in the setter
        /// separates the two.
        /// </summary>
        private int _modbus_address;
        /// <summary>
        /// Nullable fields start as null, meaning no value, and assigning null through the setter
        /// still reports the column name.
        /// </summary>
        private int? _slave_address = null;
        private int? _slave_address2 = null;
        private string _deviceref = null;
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
        private string _value = null;
        private string _value_type ="";
        private string _initvalue;
        private bool? _configure = null;
        private int? _write_offset = null;
        private int? _binref = null;
    

        public int Modbus_address
        {
            get { return _modbus_address; }
            // The field is written before the name is reported. The name is reported on every
            // assignment, including a repeat of the same value, and the string passed is the
            // property name in lower case.
            set 
            {
                _modbus_address = value;
                AddUsedField("modbus_address");
            }
        }

        public int? Slave_address
        {
            get { return _slave_address; }
            set
            {
                _slave_address = value;
                AddUsedField("slave_address");
            }
        }

        public int? Slave_address2
        {
            get { return _slave_address2; }
            set
            {
                _slave_address2 = value;
                AddUsedField("slave_address2");
            }
        }

        public string Deviceref
        {
            get { return _deviceref; }
            set
            {
                _deviceref = value;
                AddUsedField("deviceref");
            }
        }

        public int? Ref_index
        {
            get { return _ref_index; }
            set
            {
                _ref_index = value;
                AddUsedField("ref_index");
            }
        }

        public string Host_tagname
        {
            get { return _host_tagname; }
            set
            {
                _host_tagname = value;
                AddUsedField("host_tagname");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                AddUsedField("description");
            }
        }

        public string Data_type
        {
            get { return _data_type; }
            set
            {
                _data_type = value;
                AddUsedField("data_type");
            }
        }

        /// <summary>
        /// Anlz, Application, Stream and Result are plain ints, unlike the optional nullable
        /// columns around them, so they cannot be assigned null.
        /// </summary>
        public int Anlz
        {
            get { return _anlz; }
            set
            {
                _anlz = value;
                AddUsedField("anlz");
            }
        }

        public int Application
        {
            get { return _application; }
            set
            {
                _application = value;
                AddUsedField("application");
            }
        }

        public int Stream
        {
            get { return _stream; }
            set
            {
                _stream = value;
                AddUsedField("stream");
            }
        }

        public int Result
        {
            get { return _result; }
            set
            {
                _result = value;
                AddUsedField("result");
            }
        }

        public int? Scale_factor
        {
            get { return _scale_factor; }
            set
            {
                _scale_factor = value;
                AddUsedField("scale_factor");
            }
        }

        public int? Bad_value
        {
            get { return _bad_value; }
            set
            {
                _bad_value = value;
                AddUsedField("bad_value");
            }
        }

        /// <summary>
        /// Value and Initvalue are separate string columns that each report their own name, so
        /// assigning one does not mark the other.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                AddUsedField("value");
            }
        }

        public string Value_type
        {
            get { return _value_type; }
            set
            {
                _value_type = value;
                AddUsedField("value_type");
            }
        }

        public string Initvalue
        {
            get { return _initvalue; }
            set
            {
                _initvalue = value;
                AddUsedField("initvalue");
            }
        }

        /// <summary>
        /// Configure takes one of three states, true, false or null, and each of the three still
        /// reports configure as used.
        /// </summary>
        public bool? Configure
        {
            get { return _configure; }
            set
            {
                _configure = value;
                AddUsedField("configure");
            }
        }

        public int? Write_offset
        {
            get { return _write_offset; }
            set
            {
                _write_offset = value;
                AddUsedField("write_offset");
            }
        }

        public int? Binref
        {
            get { return _binref; }
            set
            {
                _binref = value;
                AddUsedField("binref");
            }
        }

        

        /// <summary>
        /// Builds a short label from the class name and modbus_address only, and no other field
        /// appears. With Modbus_address 40001 it returns "DaoGcModbusAddmap: modbus_address=40001,
        /// ", trailing separator included.
        /// </summary>
        public override String ToString()
        {
            return "DaoGcModbusAddmap: "
                + "modbus_address=" + _modbus_address.ToString() + ", "
                ;
        }
       
    }
}
