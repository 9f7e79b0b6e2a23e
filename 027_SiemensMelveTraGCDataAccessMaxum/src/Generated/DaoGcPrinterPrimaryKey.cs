/*
 * Collects the values of a GcPrinter selection key by handing each one, with its property name, to
 * AddProperty of SelectionKeyBase. The properties are write-only and nothing is stored in this
 * class, so a value can't be read back from here and the key holds only what callers assign.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Generated data access object primary key for ORMapping of the GcPrinter entity.
	/// </summary>
	internal class DaoGcPrinterPrimaryKey: SelectionKeyBase
	{

		public int Printer_id 
		{
			set { base.AddProperty("Printer_id", value); }
		}
                

		public string Printer_name 
		{
			set { base.AddProperty("Printer_name", value); }
		}
                

		/// <summary>
		/// Nullable setters pass the value as given, so assigning null still calls AddProperty,
		/// with a null value.
		/// </summary>
		public int? Loop 
		{
			set { base.AddProperty("Loop", value); }
		}
                

		public int? Unit 
		{
			set { base.AddProperty("Unit", value); }
		}
                

		public string Address 
		{
			set { base.AddProperty("Address", value); }
		}
                

		public int? Status 
		{
			set { base.AddProperty("Status", value); }
		}
                

		public DateTime? Lastused 
		{
			set { base.AddProperty("Lastused", value); }
		}
                

		public int? Adhref 
		{
			set { base.AddProperty("Adhref", value); }
		}
                

		public int? Type 
		{
			set { base.AddProperty("Type", value); }
		}
                

		public bool? Alarms_def 
		{
			set { base.AddProperty("Alarms_def", value); }
		}
                

		public bool? Results_def 
		{
			set { base.AddProperty("Results_def", value); }
		}
                

		public bool? Calibration_def 
		{
			set { base.AddProperty("Calibration_def", value); }
		}
                
	}
}
