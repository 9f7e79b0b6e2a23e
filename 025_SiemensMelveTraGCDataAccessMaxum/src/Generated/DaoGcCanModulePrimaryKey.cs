/*
 * Selection key for can_module queries: each write-only setter hands its value to AddProperty
 * under the property's name, so a key carries only the properties a caller has set.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Primary Key Accessor for table can_module
	/// </summary>
	internal class DaoGcCanModulePrimaryKey : SelectionKeyBase
	{
		
		public int Node { set { AddProperty("Node", value); } }
		public string Serial_number { set { AddProperty("Serial_number", value); } }
		/// <summary>
		/// Nullable, so a caller can pass null for Status.
		/// </summary>
		public int? Status { set { AddProperty("Status", value); } }
		public string Status_di { set { AddProperty("Status_di", value); } }
		public string Moduleref { set { AddProperty("Moduleref", value); } }
	}
}
