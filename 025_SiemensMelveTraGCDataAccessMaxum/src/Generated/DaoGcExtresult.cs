/*
 * Holds one row of values in typed fields and records which columns the caller has assigned,
 * through the AddUsedField method inherited from DaoGcBase. Each public setter stores its value
 * and then passes a lowercase column name to AddUsedField. Getters only read, so reading a
 * property records nothing. ToString gives a short text of four integer fields.
 */
using System;
using System.Data.Common;
using Siemens.MelveTra.GC.DataAccess.Maxum;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	// ***************************************************************************
	// Generated C# Data Accessor Class for table GC_EXTRESULT
	// ***************************************************************************
	
	// note:
	// 1. do not modify this file because it is re-generated and thus all changes will be lost
	// 2. do not copy this file from project  to project, use the same file all over the project (out of Lib)
	
	internal class DaoGcExtresult : DaoGcBase
	{
		/// <summary>
		/// Fields start at their type defaults: the four plain ints start at 0, and the nullable
		/// fields and the string start null. An unset Anlz_id therefore reads as 0, just like an
		/// explicit 0; only the AddUsedField record tells the two apart.
		/// </summary>
		private int _anlz_id = default(int);
		private System.Nullable<int> _result_type = default(System.Nullable<int>);
		private int _remapp = default(int);
		private int _remstr = default(int);
		private int _resnum = default(int);
		private string _result_name = default(string);
		private System.Nullable<int> _status = default(System.Nullable<int>);
		private System.Nullable<int> _limitapp = default(System.Nullable<int>);
		private System.Nullable<int> _limitref = default(System.Nullable<int>);
		private System.Nullable<int> _adhref = default(System.Nullable<int>);
		private System.Nullable<int> _polltimer = default(System.Nullable<int>);
		private System.Nullable<int> _scanrate = default(System.Nullable<int>);
		private System.Nullable<System.DateTime> _timestamp = default(System.Nullable<System.DateTime>);
		private System.Nullable<double> _saved_value = default(System.Nullable<double>);
		private System.Nullable<int> _linkapp = default(System.Nullable<int>);
		private System.Nullable<int> _linkstrm = default(System.Nullable<int>);
		private System.Nullable<int> _linkref = default(System.Nullable<int>);
		private System.Nullable<int> _resapp = default(System.Nullable<int>);
		private System.Nullable<int> _resstrm = default(System.Nullable<int>);
		private System.Nullable<int> _resref = default(System.Nullable<int>);
		
		/// <summary>
		/// Every property follows this pattern: the backing field is written before the name is
		/// reported. The reported name is the lowercase field name ("anlz_id"), not the property
		/// name ("Anlz_id").
		/// </summary>
		public int Anlz_id
		{
			get { return _anlz_id;}
			set
			{
				_anlz_id = value;
				AddUsedField("anlz_id");
			}
		}
		
		public int Remapp
		{
			get { return _remapp;}
			set
			{
				_remapp = value;
				AddUsedField("remapp");
			}
		}
		
		public int Remstr
		{
			get { return _remstr;}
			set
			{
				_remstr = value;
				AddUsedField("remstr");
			}
		}
		
		public int Resnum
		{
			get { return _resnum;}
			set
			{
				_resnum = value;
				AddUsedField("resnum");
			}
		}
		
		/// <summary>
		/// Assigning null here still stores null and still reports "result_name", so a null
		/// assignment counts as a used column.
		/// </summary>
		public string Result_name
		{
			get { return _result_name;}
			set
			{
				_result_name = value;
				AddUsedField("result_name");
			}
		}
		
		/// <summary>
		/// As with the other nullable properties, setting null still calls AddUsedField, so null is
		/// recorded as an explicit choice, not left out.
		/// </summary>
		public System.Nullable<int> Result_type
		{
			get { return _result_type;}
			set
			{
				_result_type = value;
				AddUsedField("result_type");
			}
		}
		
		public System.Nullable<int> Status
		{
			get { return _status;}
			set
			{
				_status = value;
				AddUsedField("status");
			}
		}
		
		public System.Nullable<int> Limitapp
		{
			get { return _limitapp;}
			set
			{
				_limitapp = value;
				AddUsedField("limitapp");
			}
		}
		
		public System.Nullable<int> Limitref
		{
			get { return _limitref;}
			set
			{
				_limitref = value;
				AddUsedField("limitref");
			}
		}
		
		public System.Nullable<int> Adhref
		{
			get { return _adhref;}
			set
			{
				_adhref = value;
				AddUsedField("adhref");
			}
		}
		
		public System.Nullable<int> Polltimer
		{
			get { return _polltimer;}
			set
			{
				_polltimer = value;
				AddUsedField("polltimer");
			}
		}
		
		public System.Nullable<int> Scanrate
		{
			get { return _scanrate;}
			set
			{
				_scanrate = value;
				AddUsedField("scanrate");
			}
		}
		
		public System.Nullable<System.DateTime> Timestamp
		{
			get { return _timestamp;}
			set
			{
				_timestamp = value;
				AddUsedField("timestamp");
			}
		}
		
		/// <summary>
		/// This is the only floating-point column. An assigned null is reported like any other
		/// value.
		/// </summary>
		public System.Nullable<double> Saved_value
		{
			get { return _saved_value;}
			set
			{
				_saved_value = value;
				AddUsedField("saved_value");
			}
		}
		
		public System.Nullable<int> Linkapp
		{
			get { return _linkapp;}
			set
			{
				_linkapp = value;
				AddUsedField("linkapp");
			}
		}
		
		public System.Nullable<int> Linkstrm
		{
			get { return _linkstrm;}
			set
			{
				_linkstrm = value;
				AddUsedField("linkstrm");
			}
		}
		
		public System.Nullable<int> Linkref
		{
			get { return _linkref;}
			set
			{
				_linkref = value;
				AddUsedField("linkref");
			}
		}
		
		public System.Nullable<int> Resapp
		{
			get { return _resapp;}
			set
			{
				_resapp = value;
				AddUsedField("resapp");
			}
		}
		
		public System.Nullable<int> Resstrm
		{
			get { return _resstrm;}
			set
			{
				_resstrm = value;
				AddUsedField("resstrm");
			}
		}
		
		public System.Nullable<int> Resref
		{
			get { return _resref;}
			set
			{
				_resref = value;
				AddUsedField("resref");
			}
		}
		
		/// <summary>
		/// Only the four non-nullable int fields appear, each followed by ", ", so the text ends
		/// with a trailing separator. For example, Anlz_id=3, Remapp=1, Remstr=2 and Resnum=4 give
		/// "DaoGcExtresult: anlz_id=3, remapp=1, remstr=2, resnum=4, ".
		/// </summary>
		public override string ToString()
		{
			return "DaoGcExtresult: " +
				"anlz_id=" + _anlz_id + ", " +
				"remapp=" + _remapp + ", " +
				"remstr=" + _remstr + ", " +
				"resnum=" + _resnum + ", ";
		}
	}
}
