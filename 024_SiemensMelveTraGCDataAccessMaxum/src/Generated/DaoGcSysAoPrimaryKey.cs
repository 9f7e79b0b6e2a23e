/*
 * Builds a selection key out of write-only properties. Each setter passes its column name and the
 * given value, which may be null, to SelectionKeyBase.AddProperty, so the key is made up of
 * whichever columns a caller assigns. No property has a getter.
 */
#region using

using System;
using Siemens.MelveTra.CU.Csv;
using Siemens.MelveTra.CU.DbAccess;

#endregion

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSysAoPrimaryKey : SelectionKeyBase
    {
		/// <summary>
		/// The string given to AddProperty is the property's own name with the same casing, so
		/// renaming a property leaves the key name unchanged unless this literal is edited too.
		/// </summary>
		public string Hrdwr_id
		{ set { base.AddProperty("Hrdwr_id", value); } }
		
		public System.Nullable<Int32> Adhref
		{ set { base.AddProperty("Adhref", value); } }
		
		public System.Nullable<Int32> Status
		{ set { base.AddProperty("Status", value); } }
		
		public System.Nullable<Boolean> Exclusive
		{ set { base.AddProperty("Exclusive", value); } }
		
		public System.Nullable<Int32> Type
		{ set { base.AddProperty("Type", value); } }
		
		public System.Nullable<Int32> Chanformat
		{ set { base.AddProperty("Chanformat", value); } }
		
		public System.Nullable<DateTime> Timestamp
		{ set { base.AddProperty("Timestamp", value); } }
		
		public System.Nullable<double> Fracfs_value
		{ set { base.AddProperty("Fracfs_value", value); } }
		
		public System.Nullable<Int32> Rawvalue
		{ set { base.AddProperty("Rawvalue", value); } }
		
		public System.Nullable<Boolean> Rampable
		{ set { base.AddProperty("Rampable", value); } }
		
		public System.Nullable<Int32> Datatype
		{ set { base.AddProperty("Datatype", value); } }
		

    }
}
