/*
 * Holds one row's values in typed fields and records which columns a caller has assigned, using
 * AddUsedField from DaoGcBase. Each setter stores the value and then passes the lowercase column
 * name. For example, Address = 5 stores 5 and marks "address" as used. A field that is never set
 * is not marked, although its getter still returns the default.
 */
using System;
using System.Data.SqlTypes;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	internal class DaoGcSnePic : DaoGcBase
	{
	    /// <summary>
	    /// Starts as an empty string, while the other string fields start as null.
	    /// </summary>
	    private string _hrdwr_id = "";
		public string Hrdwr_id
		{
			get { return _hrdwr_id; }
			set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
		}
		
	    /// <summary>
	    /// Not nullable, so this reads 0 until it is assigned.
	    /// </summary>
	    private int _address;
		public int Address
		{
			get { return _address; }
			set { _address = value; AddUsedField("address"); }
		}
		
	    private int? _type = null;
		public int? Type
		{
			get { return _type; }
			set { _type = value; AddUsedField("type"); }
		}
		
	    private int? _number = null;
		public int? Number
		{
			get { return _number; }
			set { _number = value; AddUsedField("number"); }
		}
		
	    private string _name = null;
		public string Name
		{
			get { return _name; }
			set { _name = value; AddUsedField("name"); }
		}
		
	    private string _revision = null;
		public string Revision
		{
			get { return _revision; }
			set { _revision = value; AddUsedField("revision"); }
		}
		
	    private string _serial_number = null;
		public string Serial_number
		{
			get { return _serial_number; }
			set { _serial_number = value; AddUsedField("serial_number"); }
		}
		
	    private int? _status = null;
		public int? Status
		{
			get { return _status; }
			set { _status = value; AddUsedField("status"); }
		}

		/// <summary>
		/// Includes only hrdwr_id and address; the other fields do not appear in the text.
		/// </summary>
		public override String ToString()
		{
			return "DaoGcSnePic: hrdwr_id=" + _hrdwr_id.ToString() + ", address=" + _address.ToString() + ", ";
		}


	}
}
