using System;
using System.Data.Common;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	// ***************************************************************************
	// Generated C# Data Accessor Class for table GC_DVI_CHAR
	// ***************************************************************************
	
	// note:
	// 1. do not modify this file because it is re-generated and thus all changes will be lost
	// 2. do not copy this file from project  to project, use the same file all over the project (out of Lib)
	
	internal class DaoGcDviCharPrimaryKey : SelectionKeyBase
	{
		/// <summary>
		/// Setters only: each assignment hands the column name and value to
		/// SelectionKeyBase.AddProperty, so only properties actually assigned take part in the key.
		/// </summary>
		public int Id
		{
			set { base.AddProperty("Id", value); }
		}
		
		public string Devicename
		{
			set { base.AddProperty("Devicename", value); }
		}
		
		public string Regionname
		{
			set { base.AddProperty("Regionname", value); }
		}
		
		public string Datumaddress
		{
			set { base.AddProperty("Datumaddress", value); }
		}
		
		/// <summary>
		/// Nullable, so assigning null still passes through AddProperty with the column name and a
		/// null value.
		/// </summary>
		public Int32? Scheduleid
		{
			set { base.AddProperty("Scheduleid", value); }
		}
		
		public Int32? Status
		{
			set { base.AddProperty("Status", value); }
		}
		
		public Boolean? Disable
		{
			set { base.AddProperty("Disable", value); }
		}
		
		public DateTime? Timestamp
		{
			set { base.AddProperty("Timestamp", value); }
		}
		
		public Boolean? Forcepoll
		{
			set { base.AddProperty("Forcepoll", value); }
		}
		
		public Boolean? Forcewrite
		{
			set { base.AddProperty("Forcewrite", value); }
		}
		
		public string Value
		{
			set { base.AddProperty("Value", value); }
		}
		
		public Int32? Value_width
		{
			set { base.AddProperty("Value_width", value); }
		}
		
		/// <summary>
		/// An empty key holds no properties until a setter runs.
		/// </summary>
		public DaoGcDviCharPrimaryKey() : base()
		{
			
		}
		
	} // class DaoGcDviCharPrimaryKey
}//namespace
