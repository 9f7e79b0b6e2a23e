using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// This class serves as the primary key for the DaoGcSysSneDI class.
	/// </summary>
	internal class DaoGcSysSneDiPrimaryKey : SelectionKeyBase
	{
		#region Properties

		/// <summary>
		/// Sets a value for the Hrdwr_Id property which represents the Hrdwr_Id attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public string Hrdwr_id
		{
			// The property is write-only. Each assignment passes its column name and value to
			// AddProperty, so only the columns a caller actually sets take part in the selection.
			set { AddProperty("Hrdwr_id", value); }
		}

		/// <summary>
		/// Sets a value for the Adhref property which represents the Adhref attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public int? Adhref
		{
			// A nullable type lets a caller hand over null as a value. Leaving the property
			// unassigned is a different case, because then AddProperty is never called for this
			// column.
			set { AddProperty("Adhref", value); }
		}

		/// <summary>
		/// Sets a value for the Status property which represents the Status attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public int? Status
		{
			set { AddProperty("Status", value); }
		}

		/// <summary>
		/// Sets a value for the Exclusive property which represents the Exclusive attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public bool? Exclusive
		{
			// Exclusive, Value and Scanenable are bool? rather than bool, so the key can carry
			// null as well as true and false.
			set { AddProperty("Exclusive", value); }
		}

		/// <summary>
		/// Sets a value for the Type property which represents the Type attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public int? Type
		{
			set { AddProperty("Type", value); }
		}

		/// <summary>
		/// Sets a value for the Chanformat property which represents the Chanformat attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public int? Chanformat
		{
			set { AddProperty("Chanformat", value); }
		}

		/// <summary>
		/// Sets a value for the Value property which represents the Value attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public bool? Value
		{
			set { AddProperty("Value", value); }
		}

		/// <summary>
		/// Sets a value for the Scanenable property which represents the Scanenable attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public bool? Scanenable
		{
			set { AddProperty("Scanenable", value); }
		}

		/// <summary>
		/// Sets a value for the Scanrate property which represents the Scanrate attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public int? Scanrate
		{
			set { AddProperty("Scanrate", value); }
		}

		/// <summary>
		/// Sets a value for the Module_Id property which represents the Module_Id attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public string Module_id
		{
			// Module_id and Hrdwr_id are strings, while the other key columns are nullable value
			// types.
			set { AddProperty("Module_id", value); }
		}

		/// <summary>
		/// Sets a value for the Channel property which represents the Channel attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public int? Channel
		{
			set { AddProperty("Channel", value); }
		}

		/// <summary>
		/// Sets a value for the Pic_Id property which represents the Pic_Id attribute of the EFO_IOD_MXGATEWAY row
		/// </summary>
		public int? Pic_id
		{
			// The key names Scanenable but not the pulse, timer or failsafe columns that the
			// digital-output object carries.
			set { AddProperty("Pic_id", value); }
		}

		#endregion //Properties
	}
}
