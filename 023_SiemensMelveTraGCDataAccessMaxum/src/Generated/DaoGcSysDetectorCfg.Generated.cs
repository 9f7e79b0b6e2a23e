/*
 * Holds the selection key for detector configuration records. Each property is write-only, and its
 * setter passes a fixed name and the assigned value to the inherited AddProperty, so only the
 * properties a caller assigns ever reach AddProperty.
 */
#region Automatisch generierter Code

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	using GcBL.Interfaces;
	using GcCU.CommonUtilities;
	using DbAccess;

	internal class DaoGcSysDetectorCfgPrimaryKey :
		SelectionKeyBase
	{
		/// <summary>
		/// The names passed to AddProperty use the capitalised property spelling, unlike the
		/// lower-case names that DaoGcSysDi passes to AddUsedField.
		/// </summary>
		public string Hrdwr_id { set{ AddProperty("Hrdwr_id", value); } }
		/// <summary>
		/// Because the type is Nullable&lt;int&gt;, a caller can explicitly pass null to
		/// AddProperty.
		/// </summary>
		public Nullable<int> Type { set{ AddProperty("Type", value); } }
		public Nullable<int> Status { set{ AddProperty("Status", value); } }
		public string Module_id { set{ AddProperty("Module_id", value); } }
		public Nullable<int> Channel { set{ AddProperty("Channel", value); } }
		public Nullable<int> Pic_id { set{ AddProperty("Pic_id", value); } }
		public string Detector_channel { set{ AddProperty("Detector_channel", value); } }
		public string Signal_ai { set{ AddProperty("Signal_ai", value); } }
		public string Balance_ao { set{ AddProperty("Balance_ao", value); } }
		public string Gain_do { set{ AddProperty("Gain_do", value); } }
		public string Flamesense_di { set{ AddProperty("Flamesense_di", value); } }
		public string Flameignite_do { set{ AddProperty("Flameignite_do", value); } }
	}
} //namespace
#endregion
