/*
 * Builds a selection key for result-group rows from assignments alone: each property is
 * write-only, and its setter forwards the value to AddProperty under a name spelled exactly like
 * the property. A property that is never assigned never reaches AddProperty. Values cannot be read
 * back through this class.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Callers fill in only the fields they want in the key; there is no constructor or validation
	/// here.
	/// </summary>
	internal class DaoGcEzchromResultGroupPrimaryKey : SelectionKeyBase
	{
	
		public int Application_id
		{
			set
			{
				// The key name is a literal string, so renaming the property leaves the name
				// passed to AddProperty unchanged.
				base.AddProperty("Application_id", value);
			}
		}
	
		public int Stream_id
		{
			set
			{
				base.AddProperty("Stream_id", value);
			}
		}
	
		public int Method_id
		{
			set
			{
				base.AddProperty("Method_id", value);
			}
		}
	
		public int Channel
		{
			set
			{
				base.AddProperty("Channel", value);
			}
		}
	
		public int Group_id
		{
			set
			{
				base.AddProperty("Group_id", value);
			}
		}
	
		/// <summary>
		/// The nullable types let a caller assign null on purpose. That still calls AddProperty
		/// with a null value, which differs from leaving the property unassigned.
		/// </summary>
		public DateTime? Cycle_runtime
		{
			set
			{
				base.AddProperty("Cycle_runtime", value);
			}
		}
	
		/// <summary>
		/// Strings can also be assigned null, and null is forwarded just like any other value.
		/// </summary>
		public string Group_name
		{
			set
			{
				base.AddProperty("Group_name", value);
			}
		}
	
		public int? Group_type
		{
			set
			{
				base.AddProperty("Group_type", value);
			}
		}
	
		public string Conc_units
		{
			set
			{
				base.AddProperty("Conc_units", value);
			}
		}
	
		public int? Quantize
		{
			set
			{
				base.AddProperty("Quantize", value);
			}
		}
	
		public int? Conc_flags
		{
			set
			{
				base.AddProperty("Conc_flags", value);
			}
		}
	
		public double? Concentration
		{
			set
			{
				base.AddProperty("Concentration", value);
			}
		}
	
		public double? Norm_conc
		{
			set
			{
				base.AddProperty("Norm_conc", value);
			}
		}
	
		public double? Group_qvalue
		{
			set
			{
				base.AddProperty("Group_qvalue", value);
			}
		}
	
		public int? Fit_error
		{
			set
			{
				base.AddProperty("Fit_error", value);
			}
		}
	
		public int? Conc_error
		{
			set
			{
				base.AddProperty("Conc_error", value);
			}
		}
	
		public double? Area_percent
		{
			set
			{
				base.AddProperty("Area_percent", value);
			}
		}
	
		public double? Height_percent
		{
			set
			{
				base.AddProperty("Height_percent", value);
			}
		}
	
		public double? Corrected_area
		{
			set
			{
				base.AddProperty("Corrected_area", value);
			}
		}
	
		public double? Group_height
		{
			set
			{
				base.AddProperty("Group_height", value);
			}
		}
	
		public double? Current_rf
		{
			set
			{
				base.AddProperty("Current_rf", value);
			}
		}
	}
}
