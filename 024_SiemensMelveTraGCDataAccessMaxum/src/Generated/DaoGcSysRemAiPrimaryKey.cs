using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Primary key for accessing GcSysRemAi data objects.
	/// The only defined keys specify the Linkref.
	/// </summary>
	internal class DaoGcSysRemAiPrimaryKey : SelectionKeyBase {

		/// <summary>
		/// Setters only, so a key cannot be read back. Each passes its column name and value to
		/// AddProperty, even when the value is null.
		/// </summary>
		public string Hrdwr_id { set { AddProperty("Hrdwr_id", value); } }	// Key 0: Part of unique key 'PK_RemAI_hrdwr_id' Foreign Key to [GcSysRemHierarchy].[hrdwr_id]
		public int? Adhref { set { AddProperty("Adhref", value); } }	// default: 0
		/// <summary>
		/// The accepted range 0-255 is not enforced by this setter; the value passes through
		/// unchanged.
		/// </summary>
		public int? Status { set { AddProperty("Status", value); } }	// default: 0, accepted values: 0-255
		public bool? Exclusive { set { AddProperty("Exclusive", value); } }	// default: 0
		public int? Type { set { AddProperty("Type", value); } }	// default: 0
		public int? Chanformat { set { AddProperty("Chanformat", value); } }	// default: 0
		public DateTime? Timestamp { set { AddProperty("Timestamp", value); } }	// default: ""
		public double? Fracfs_value { set { AddProperty("Fracfs_value", value); } }	// default: 0, accepted values: 0-10000
		public int? Rawvalue { set { AddProperty("Rawvalue", value); } }	// default: 0
		public int? Datatype { set { AddProperty("Datatype", value); } }	// default: 0
		public bool? Scanenable { set { AddProperty("Scanenable", value); } }	// default: 0
		public int? Scanrate { set { AddProperty("Scanrate", value); } }	// default: 0
		/// <summary>
		/// Together with Hrdwr_id and Linkref this forms the unique key PK_RemAI_hrdwr_id.
		/// </summary>
		public string Rem_hrdwr_id { set { AddProperty("Rem_hrdwr_id", value); } }	// Part of unique key 'PK_RemAI_hrdwr_id' Foreign Key to [GcSysRemHierarchy].[hrdwr_id]
		public int? Rem_name { set { AddProperty("Rem_name", value); } }	// Foreign Key to [GcSysRemHierarchy].[name]
		public string Linkref { set { AddProperty("Linkref", value); } }	// Part of unique key 'PK_RemAI_hrdwr_id'

		public DaoGcSysRemAiPrimaryKey()
		{
		}
	}
}
