/*
 * Collects named values into a selection key. Each property here is write-only and passes its
 * value, under a fixed name that matches the property, to the inherited AddProperty. A key
 * therefore carries only the properties the caller assigned.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	internal class DaoGcHostPrimaryKey : SelectionKeyBase
	{
		public int Host_id
		{
			set { AddProperty("Host_id",value);}
		}
		public string Host_name
		{
			set { AddProperty("Host_name",value);}
		}
		/// <summary>
		/// The nullable setters let a caller pass null explicitly, and that value goes to
		/// AddProperty unchanged, with no HasValue check.
		/// </summary>
		public int? Loop
		{
			set { AddProperty("Loop",value);}
		}
		public int? Unit
		{
			set { AddProperty("Unit",value);}
		}
		public int? Status
		{
			set { AddProperty("Status",value);}
		}
		public string Address
		{
			set { AddProperty("Address",value);}
		}
		public int? Adhref
		{
			set { AddProperty("Adhref",value);}
		}
		public int? Type
		{
			set { AddProperty("Type",value);}
		}
		public bool? Host_def
		{
			set { AddProperty("Host_def",value);}
		}
		public bool? Print_def
		{
			set { AddProperty("Print_def",value);}
		}
		public double? Scale_factor
		{
			set { AddProperty("Scale_factor",value);}
		}
		public int? Anlzref
		{
			set { AddProperty("Anlzref",value);}
		}
		public DateTime? Lastused
		{
			set { AddProperty("Lastused",value);}
		}
	}
}
