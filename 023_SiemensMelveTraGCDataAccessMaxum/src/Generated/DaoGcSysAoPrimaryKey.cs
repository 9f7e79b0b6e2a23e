using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Primary key object for the DaoGcSysAo DAO class objects.
	/// 
	/// This class is used for selecting a DAO object by using its primary key fields. The corresponding 
	/// DaoGcSysAo class is responsible for executing such commands in the database.
	/// </summary>
	internal class DaoGcSysAoPrimaryKey : SelectionKeyBase // primary key
	{

		/// <summary>
		/// Write-only: each setter hands the column name and value to SelectionKeyBase.AddProperty,
		/// so only columns assigned here take part in the selection. The string passed must match
		/// the database column name exactly.
		/// </summary>
		public string Hrdwr_id
		{
			set { base.AddProperty("Hrdwr_id", value);}
		}


		public int? Adhref
		{
			set { base.AddProperty("Adhref", value);}
		}


		public int? Status
		{
			set { base.AddProperty("Status", value);}
		}


		public bool? Exclusive
		{
			set { base.AddProperty("Exclusive", value);}
		}


		public int? Type
		{
			set { base.AddProperty("Type", value);}
		}


		public int? Chanformat
		{
			set { base.AddProperty("Chanformat", value);}
		}


		/// <summary>
		/// Fractional and floating-point values can serve as key columns here too; any value
		/// assigned is passed on unchanged.
		/// </summary>
		public double? Fracfs_value
		{
			set { base.AddProperty("Fracfs_value", value);}
		}


		public int? Rawvalue
		{
			set { base.AddProperty("Rawvalue", value);}
		}


		public bool? Rampable
		{
			set { base.AddProperty("Rampable", value);}
		}


		public int? Datatype
		{
			set { base.AddProperty("Datatype", value);}
		}


		public bool? Use_failsafe
		{
			set { base.AddProperty("Use_failsafe", value);}
		}


		public double? Failsafe_value
		{
			set { base.AddProperty("Failsafe_value", value);}
		}

	} // class DaoGcSysAoPrimaryKey
}//namespace
