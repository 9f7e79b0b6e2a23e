using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Does a select on the table GcParameter based on its primary key. 
    /// </summary>
    internal class DaoGcParameterPrimaryKey : SelectionKeyBase
    {
		/// <summary>
		/// Set the field Appcontext
		/// </summary>
		public int Appcontext
		{
			// Write-only. The key grows only through AddProperty, so a field never assigned here
			// adds nothing to the selection.
			set
			{
			AddProperty("Appcontext",value);
			}
		}

		/// <summary>
		/// Set the field Streamcontext
		/// </summary>
		public int Streamcontext
		{
			set
			{
			AddProperty("Streamcontext",value);
			}
		}

		/// <summary>
		/// Set the field Parameter_id
		/// </summary>
		public int Parameter_id
		{
			set
			{
			AddProperty("Parameter_id",value);
			}
		}

		/// <summary>
		/// Set the field Parameter_name
		/// </summary>
		public string Parameter_name
		{
			set
			{
			AddProperty("Parameter_name",value);
			}
		}

		/// <summary>
		/// Set the field Value
		/// </summary>
		public string Value
		{
			set
			{
			AddProperty("Value",value);
			}
		}

		/// <summary>
		/// Set the field Qid
		/// </summary>
		public int? Qid
		{
			set
			{
			// A null Qid is still passed to AddProperty. Only leaving the property unassigned
			// keeps it out of the key.
			AddProperty("Qid",value);
			}
		}

		/// <summary>
		/// Set the field Qtype
		/// </summary>
		public int? Qtype
		{
			set
			{
			AddProperty("Qtype",value);
			}
		}
		
    }
}
