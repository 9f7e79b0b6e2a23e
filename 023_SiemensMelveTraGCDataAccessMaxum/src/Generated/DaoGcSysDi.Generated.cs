/*
 * Holds one digital-input record on top of DaoGcBase. Each property setter stores the value in its
 * backing field and then calls AddUsedField with the lower-case column name, so the base class is
 * told which fields were assigned. Getters only return the field, and ToString reports the
 * hardware id alone.
 */
#region Automatisch generierter Code

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	using GcBL.Interfaces;
	using GcCU.CommonUtilities;
	using DbAccess;


	internal class DaoGcSysDi :
		DaoGcBase
	{
		/// <summary>
		/// Any assignment, even of null or of the current value, records the field name through
		/// AddUsedField, while reading a property records nothing.
		/// </summary>
		public string Hrdwr_id { get { return _hrdwr_id; } set { _hrdwr_id = value; AddUsedField( "hrdwr_id" ); } }
		public Nullable<int> Adhref { get { return _adhref; } set { _adhref = value; AddUsedField( "adhref" ); } }
		public Nullable<int> Status { get { return _status; } set { _status = value; AddUsedField( "status" ); } }
		public Nullable<bool> Exclusive { get { return _exclusive; } set { _exclusive = value; AddUsedField( "exclusive" ); } }
		public Nullable<int> Type { get { return _type; } set { _type = value; AddUsedField( "type" ); } }
		public Nullable<int> Chanformat { get { return _chanformat; } set { _chanformat = value; AddUsedField( "chanformat" ); } }
		public Nullable<bool> Value { get { return _value; } set { _value = value; AddUsedField( "value" ); } }
		public Nullable<bool> Scanenable { get { return _scanenable; } set { _scanenable = value; AddUsedField( "scanenable" ); } }
		public Nullable<int> Scanrate { get { return _scanrate; } set { _scanrate = value; AddUsedField( "scanrate" ); } }

		/// <summary>
		/// For example, with Hrdwr_id set to "X" the result is "DaoGcSysDi: hrdwr_id=X, " with the
		/// trailing separator kept. Hrdwr_id must not be set to null before this call, because
		/// _hrdwr_id.ToString() is called directly.
		/// </summary>
		public override string ToString()
		{
			string res = "DaoGcSysDi: ";
			res += "hrdwr_id=" + _hrdwr_id.ToString() + ", ";
			return res;
		}

		/// <summary>
		/// Starts as an empty string, so ToString works on a record whose id was never set.
		/// </summary>
		private string _hrdwr_id = "";
		/// <summary>
		/// The nullable fields start as null, so a field that was never set reads as null rather
		/// than 0 or false.
		/// </summary>
		private Nullable<int> _adhref = null;
		private Nullable<int> _status = null;
		private Nullable<bool> _exclusive = null;
		private Nullable<int> _type = null;
		private Nullable<int> _chanformat = null;
		private Nullable<bool> _value = null;
		private Nullable<bool> _scanenable = null;
		private Nullable<int> _scanrate = null;
	}
} //namespace
#endregion
