/*
 * Builds a selection key by letting callers assign any subset of the listed columns, each
 * write-only property forwarding its name and value to AddProperty inherited from
 * SelectionKeyBase. Nothing can be read back through these properties, and a column never assigned
 * is never passed on. Warning 109, about an unneeded new modifier, is turned off for the file.
 */
#pragma warning disable 109

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    
    class DaoGcAppaiPrimaryKey : SelectionKeyBase
    {
    
		public int Application_id
		{
		// The key string matches the property name's casing, such as Application_id, rather than a
		// lowercase column name.
		set { AddProperty("Application_id",value); }
		}

		public int Id
		{
		set { AddProperty("Id",value); }
		}

		public string Name
		{
		set { AddProperty("Name",value); }
		}

		/// <summary>
		/// Assigning null still calls AddProperty, with a null value; what such a key means is
		/// decided there.
		/// </summary>
		public int? Io_status
		{
		set { AddProperty("Io_status",value); }
		}

		public bool? Enable
		{
		set { AddProperty("Enable",value); }
		}

		public string Hrdwr_id
		{
		set { AddProperty("Hrdwr_id",value); }
		}

		public string Unittext
		{
		set { AddProperty("Unittext",value); }
		}

		public double? Value
		{
		set { AddProperty("Value",value); }
		}

		public double? Zero
		{
		set { AddProperty("Zero",value); }
		}

		public double? Fullscale
		{
		set { AddProperty("Fullscale",value); }
		}

		public int? Limitapp
		{
		set { AddProperty("Limitapp",value); }
		}

		public int? Limitref
		{
		set { AddProperty("Limitref",value); }
		}

		public int? Hrdwrapp
		{
		set { AddProperty("Hrdwrapp",value); }
		}

		public int? Hrdwrref
		{
		set { AddProperty("Hrdwrref",value); }
		}

		public double? Avg_value
		{
		set { AddProperty("Avg_value",value); }
		}

		public int? Numpoints
		{
		set { AddProperty("Numpoints",value); }
		}

		public bool? Average
		{
		set { AddProperty("Average",value); }
		}

		public int? Avg_option
		{
		set { AddProperty("Avg_option",value); }
		}

		public int? Avg_rate
		{
		set { AddProperty("Avg_rate",value); }
		}

		public int? Avgresapp
		{
		set { AddProperty("Avgresapp",value); }
		}

		public int? Avgresstr
		{
		set { AddProperty("Avgresstr",value); }
		}

		public int? Avgresref
		{
		set { AddProperty("Avgresref",value); }
		}

    }

}
