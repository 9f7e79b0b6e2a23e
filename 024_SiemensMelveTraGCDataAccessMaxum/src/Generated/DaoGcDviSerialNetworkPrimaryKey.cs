/*
 * Lets a caller pick rows of the gc_dvi_serial_network table by setting only the columns it wants
 * to match. Each property has a setter and no getter, and the setter passes the property's own
 * name and its value, cast to object, to AddProperty inherited from SelectionKeyBase.
 */
using System;

using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// SelectionKey-class for table "gc_dvi_serial_network".
	/// </summary>
	internal class DaoGcDviSerialNetworkPrimaryKey: SelectionKeyBase
	{
		/// <summary>
		/// Properties for the where-part of the select.
		/// </summary>
		public string Networkname
		{
			// The key here is the capitalised property name, such as "Networkname", not a
			// lower-case column name. Values written to these properties cannot be read back
			// through this class.
			set { AddProperty("Networkname", (object)value); }
		}
		public string Drivername
		{
			set { AddProperty("Drivername", (object)value); }
		}
		public string Networkaddress
		{
			set { AddProperty("Networkaddress", (object)value); }
		}
		/// <summary>
		/// When a Nullable with no value is cast to object it becomes a null reference, so
		/// assigning null here passes null to AddProperty.
		/// </summary>
		public System.Nullable<int> Status
		{
			set { AddProperty("Status", (object)value); }
		}
		public System.Nullable<DateTime> Statsfrequency
		{
			set { AddProperty("Statsfrequency", (object)value); }
		}
		public System.Nullable<bool> Disable
		{
			set { AddProperty("Disable", (object)value); }
		}
		public System.Nullable<int> Baud
		{
			set { AddProperty("Baud", (object)value); }
		}
		public string Parity
		{
			set { AddProperty("Parity", (object)value); }
		}
		public System.Nullable<int> Databits
		{
			set { AddProperty("Databits", (object)value); }
		}
		public System.Nullable<int> Stopbits
		{
			set { AddProperty("Stopbits", (object)value); }
		}
	}
}
