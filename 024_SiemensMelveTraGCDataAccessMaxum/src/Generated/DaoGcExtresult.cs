/*
 * Holds one row of the gc_extresult table as typed fields. Each setter stores the value and then
 * calls AddUsedField with the lower-case column name, so the base object records which columns the
 * caller has written. Four int columns (anlz_id, remapp, remstr, resnum) cannot be null. The other
 * columns are Nullable and start as null. ToString reports only those four int columns.
 */
using System;

using Siemens.MelveTra.GC.Common;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

using DbAccess;
using DbAccess.Structures;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Object for the rowset of table "gc_extresult".<br/>
	///
	/// Summary of extended results from the measurement.
	/// </summary>
	internal class DaoGcExtresult : DaoGcBase
	{
		/// <summary>
		/// The four non-nullable ints read as 0 until they are set, and the getter cannot tell that
		/// default from a stored 0. Only the AddUsedField call in the setter marks that the column
		/// was assigned.
		/// </summary>
		private int _anlz_id;
		public  int Anlz_id
		{
			get { return _anlz_id; }
			// The setter calls AddUsedField on every assignment, even when the new value equals
			// the old one, so the column is marked whenever it is written, whatever its value.
			set { _anlz_id = value; AddUsedField("anlz_id"); }
		}
		private int _remapp;
		public  int Remapp
		{
			get { return _remapp; }
			set { _remapp = value; AddUsedField("remapp"); }
		}
		private int _remstr;
		public  int Remstr
		{
			get { return _remstr; }
			set { _remstr = value; AddUsedField("remstr"); }
		}
		private int _resnum;
		public  int Resnum
		{
			get { return _resnum; }
			set { _resnum = value; AddUsedField("resnum"); }
		}
		private string _result_name;
		public  string Result_name
		{
			get { return _result_name; }
			set { _result_name = value; AddUsedField("result_name"); }
		}
		/// <summary>
		/// Because Nullable columns start at null, a column never set and a column explicitly set
		/// to null give the same value from the getter. Only the explicit assignment calls
		/// AddUsedField("result_type").
		/// </summary>
		private System.Nullable<int> _result_type = null;
		public  System.Nullable<int> Result_type
		{
			get { return _result_type; }
			set { _result_type = value; AddUsedField("result_type"); }
		}
		private System.Nullable<int> _status = null;
		public  System.Nullable<int> Status
		{
			get { return _status; }
			set { _status = value; AddUsedField("status"); }
		}
		private System.Nullable<int> _limitapp = null;
		public  System.Nullable<int> Limitapp
		{
			get { return _limitapp; }
			set { _limitapp = value; AddUsedField("limitapp"); }
		}
		private System.Nullable<int> _limitref = null;
		public  System.Nullable<int> Limitref
		{
			get { return _limitref; }
			set { _limitref = value; AddUsedField("limitref"); }
		}
		private System.Nullable<int> _adhref = null;
		public  System.Nullable<int> Adhref
		{
			get { return _adhref; }
			set { _adhref = value; AddUsedField("adhref"); }
		}
		private System.Nullable<int> _scanrate = null;
		public  System.Nullable<int> Scanrate
		{
			get { return _scanrate; }
			set { _scanrate = value; AddUsedField("scanrate"); }
		}
		/// <summary>
		/// saved_value is the only floating-point column, held as Nullable&lt;double&gt;.
		/// </summary>
		private System.Nullable<double> _saved_value = null;
		public  System.Nullable<double> Saved_value
		{
			get { return _saved_value; }
			set { _saved_value = value; AddUsedField("saved_value"); }
		}
		private System.Nullable<int> _linkapp = null;
		public  System.Nullable<int> Linkapp
		{
			get { return _linkapp; }
			set { _linkapp = value; AddUsedField("linkapp"); }
		}
		private System.Nullable<int> _linkstrm = null;
		public  System.Nullable<int> Linkstrm
		{
			get { return _linkstrm; }
			set { _linkstrm = value; AddUsedField("linkstrm"); }
		}
		private System.Nullable<int> _linkref = null;
		public  System.Nullable<int> Linkref
		{
			get { return _linkref; }
			set { _linkref = value; AddUsedField("linkref"); }
		}
		private System.Nullable<int> _resapp = null;
		public  System.Nullable<int> Resapp
		{
			get { return _resapp; }
			set { _resapp = value; AddUsedField("resapp"); }
		}
		private System.Nullable<int> _resstrm = null;
		public  System.Nullable<int> Resstrm
		{
			get { return _resstrm; }
			set { _resstrm = value; AddUsedField("resstrm"); }
		}
		private System.Nullable<int> _resref = null;
		public  System.Nullable<int> Resref
		{
			get { return _resref; }
			set { _resref = value; AddUsedField("resref"); }
		}
		/// <summary>
		/// The timestamp column follows the same pattern with Nullable&lt;DateTime&gt;, starting as
		/// null until it is assigned.
		/// </summary>
		private System.Nullable<System.DateTime> _timestamp = null;
		public  System.Nullable<System.DateTime> Timestamp
		{
			get { return _timestamp; }
			set { _timestamp = value; AddUsedField("timestamp"); }
		}

		/// <summary>
		/// Informal string representation, listing only the primary key values.
		/// </summary>
		override public string ToString()
		{
			// Example: with anlz_id=3, remapp=1, remstr=2 and resnum=7 this returns
			// "DaoGcExtresult: anlz_id=3, remapp=1, remstr=2, resnum=7, ". The string ends in a
			// comma and a space because the concatenation ends with ", " plus an empty string.
			// Nullable fields are never included.
			return "DaoGcExtresult: anlz_id=" + _anlz_id + ", remapp=" + _remapp + ", remstr=" + _remstr + ", resnum=" + _resnum + ", " + "";
	    }
    }		
}
