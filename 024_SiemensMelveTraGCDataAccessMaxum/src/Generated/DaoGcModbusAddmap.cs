/*
 * Holds one Modbus address-map row as a data object. Each public property reads and writes a
 * private backing field, and every setter also passes a lowercase column name to AddUsedField from
 * DaoGcBase. Reading a value reports nothing, so only assignments are recorded through
 * AddUsedField. ToString gives a short label built only from the Modbus address.
 */
using System;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	internal class DaoGcModbusAddmap : DaoGcBase
	{
		/// <summary>
		/// This field is not nullable, so it reads 0 until assigned; an unset address cannot be
		/// told apart from address 0 by its value.
		/// </summary>
		private int _modbus_address;
		/// <summary>
		/// The explicit null is the same as the default for int?; null means either never assigned
		/// or null written on purpose.
		/// </summary>
		private int? _slave_address = null;
		private int? _slave_address2 = null;
		private string _deviceref;
		private int? _ref_index = null;
		private string _host_tagname;
		private string _description;
		private string _data_type;
		private int? _anlz = null;
		private int? _application = null;
		private int? _stream = null;
		private int? _result = null;
		private int? _scale_factor = null;
		private int? _bad_value = null;
		private string _value;
		private DateTime? _lastreceived = null;
		private string _value_type;
		private string _initvalue;
		private bool? _configure = null;
		private int? _write_offset = null;
		private int? _binref = null;
		private int? _binref2 = null;

		/// <summary>
		/// The name passed to AddUsedField is the lowercase column name, not the property name, so
		/// renaming a column means changing this string too.
		/// </summary>
		public int Modbus_address { get { return _modbus_address; } set { _modbus_address = value; AddUsedField("modbus_address"); } }

		public int? Slave_address { get { return _slave_address; } set { _slave_address = value; AddUsedField("slave_address"); } }

		public int? Slave_address2 { get { return _slave_address2; } set { _slave_address2 = value; AddUsedField("slave_address2"); } }

		public string Deviceref { get { return _deviceref; } set { _deviceref = value; AddUsedField("deviceref"); } }

		public int? Ref_index { get { return _ref_index; } set { _ref_index = value; AddUsedField("ref_index"); } }

		public string Host_tagname { get { return _host_tagname; } set { _host_tagname = value; AddUsedField("host_tagname"); } }

		public string Description { get { return _description; } set { _description = value; AddUsedField("description"); } }

		public string Data_type { get { return _data_type; } set { _data_type = value; AddUsedField("data_type"); } }

		public int? Anlz { get { return _anlz; } set { _anlz = value; AddUsedField("anlz"); } }

		public int? Application { get { return _application; } set { _application = value; AddUsedField("application"); } }

		public int? Stream { get { return _stream; } set { _stream = value; AddUsedField("stream"); } }

		public int? Result { get { return _result; } set { _result = value; AddUsedField("result"); } }

		public int? Scale_factor { get { return _scale_factor; } set { _scale_factor = value; AddUsedField("scale_factor"); } }

		public int? Bad_value { get { return _bad_value; } set { _bad_value = value; AddUsedField("bad_value"); } }

		/// <summary>
		/// Assigning null still calls AddUsedField, so a null is recorded the same way a real value
		/// is.
		/// </summary>
		public string Value { get { return _value; } set { _value = value; AddUsedField("value"); } }

		public DateTime? Lastreceived { get { return _lastreceived; } set { _lastreceived = value; AddUsedField("lastreceived"); } }

		public string Value_type { get { return _value_type; } set { _value_type = value; AddUsedField("value_type"); } }

		public string Initvalue { get { return _initvalue; } set { _initvalue = value; AddUsedField("initvalue"); } }

		public bool? Configure { get { return _configure; } set { _configure = value; AddUsedField("configure"); } }

		public int? Write_offset { get { return _write_offset; } set { _write_offset = value; AddUsedField("write_offset"); } }

		public int? Binref { get { return _binref; } set { _binref = value; AddUsedField("binref"); } }

		public int? Binref2 { get { return _binref2; } set { _binref2 = value; AddUsedField("binref2"); } }

		public override string ToString()
		{
			// Only the address is included, and the text ends with a comma and a space; for
			// example, address 40001 gives "DaoGcModbusAddmap: modbus_address=40001, ".
			return "DaoGcModbusAddmap: modbus_address=" + _modbus_address.ToString() + ", ";
		}
	}
}
