/*
 * Builds a selection key for the gcextresult table by handing each assigned property to the
 * inherited AddProperty method as a name and value pair. Every property is write-only, so a caller
 * fills in only the values it wants to select on and reads nothing back from this class.
 * Properties that are never assigned are never passed to AddProperty.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>Wrapper around database table: gcextresult</summary>
	internal class DaoGcExtresultPrimaryKey : SelectionKeyBase
	{
		#region Public Properties
		/// <example>1</example>
		
		public int Application_id 
		{
			// The name string passed here is spelled exactly like the property, with a capital
			// first letter, so renaming a property without changing its string leaves the key
			// under the old name.
			set { this.AddProperty("Application_id", value); }
		}
		/// <example>2</example>
		
		public int Stream_id 
		{
			set { this.AddProperty("Stream_id", value); }
		}
		
		public int Result_index 
		{
			set { this.AddProperty("Result_index", value); }
		}
		/// <summary>
		/// Nullable setters pass their value on unchanged, so assigning null still calls
		/// AddProperty with a null value under this name rather than skipping the field.
		/// </summary>
		public System.Int32? Result_type 
		{
			set { this.AddProperty("Result_type", value); }
		}
		public System.Int32? Status 
		{
			set { this.AddProperty("Status", value); }
		}
		public string Result_name 
		{
			set { this.AddProperty("Result_name", value); }
		}
		public System.Int32? Anlz_id 
		{
			set { this.AddProperty("Anlz_id", value); }
		}
		public System.Int32? Remapp 
		{
			set { this.AddProperty("Remapp", value); }
		}
		public System.Int32? Remstr 
		{
			set { this.AddProperty("Remstr", value); }
		}
		public System.Int32? Resnum 
		{
			set { this.AddProperty("Resnum", value); }
		}
		public string Optimaname 
		{
			set { this.AddProperty("Optimaname", value); }
		}
		public System.Int32? Limitapp 
		{
			set { this.AddProperty("Limitapp", value); }
		}
		public System.Int32? Limitref 
		{
			set { this.AddProperty("Limitref", value); }
		}
		public System.Int32? Adhref 
		{
			set { this.AddProperty("Adhref", value); }
		}
		public System.Int32? Polltimer 
		{
			set { this.AddProperty("Polltimer", value); }
		}
		public System.Int32? Scanrate 
		{
			set { this.AddProperty("Scanrate", value); }
		}
		public System.Double? Saved_value 
		{
			set { this.AddProperty("Saved_value", value); }
		}
		public System.Int32? Linkapp 
		{
			set { this.AddProperty("Linkapp", value); }
		}
		public System.Int32? Linkstrm 
		{
			set { this.AddProperty("Linkstrm", value); }
		}
		public System.Int32? Linkref 
		{
			set { this.AddProperty("Linkref", value); }
		}
		public System.Int32? Resapp 
		{
			set { this.AddProperty("Resapp", value); }
		}
		public System.Int32? Resstrm 
		{
			set { this.AddProperty("Resstrm", value); }
		}
		public System.Int32? Resref 
		{
			set { this.AddProperty("Resref", value); }
		}
		#endregion //Public Properties
	}
}
