using System;
using System.Data.Common;
using DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// DAO object for GC_SYS_DETECTOR_CFG table.
	///
	/// Stores detector to signal map data for gas chromatograph (GC) detectors.
	/// </summary>
	internal class DaoGcSysDetectorCfg : DaoGcBase
	{
		#region Fields
		#region Primary key related fields. 
		//Used to support primary key operations (insert, select and update) and object data cloning
		private string _hrdwr_id = "";

		#endregion Primary key related fields.

		#region Fields for non-nullable columns
		/// <summary>
		/// No initializer, unlike _hrdwr_id, so this stays null until Module_id is set.
		/// </summary>
		private string _module_id;
		#endregion Fields for non-nullable columns

		#region Fields for nullable columns
		/// <summary>
		/// Nullable columns start as null; setting one to null still marks the column as used, so
		/// the null itself is written.
		/// </summary>
		private int? _type = null;
		private int? _status = null;
		private string _detector_channel;
		private string _signal_ai;
		private string _balance_ao;
		private string _gain_do;
		private string _flamesense_di;
		private string _flameignite_do;
		private int? _channel = null;
		private int? _pic_id = null;
		#endregion Fields for nullable columns

		#endregion Fields

		#region Properties mapping to database fields
		/// <summary>
		/// Starts as "" rather than null, so ToString can call _hrdwr_id.ToString() on a fresh
		/// object. Assigning null here would make ToString throw.
		/// </summary>
		public string Hrdwr_id // primary key
		{
			get { return _hrdwr_id; }
			set
			{
				// Each setter both stores the value and calls AddUsedField, which records the
				// column for the base class's select, insert and update. A value stored in a field
				// without the setter is not recorded.
				_hrdwr_id = (String) value;
				//add field to the list of fields to be used
				this.AddUsedField("hrdwr_id");
			}
		}

		public int? Type
		{
			get { return _type; }
			set
			{
				_type = (int?) value;
				//add field to the list of fields to be used
				this.AddUsedField("type");
			}
		}

		public int? Status
		{
			get { return _status; }
			set
			{
				_status = (int?) value;
				//add field to the list of fields to be used
				this.AddUsedField("status");
			}
		}

		public string Module_id
		{
			get { return _module_id; }
			set
			{
				_module_id = (String) value;
				//add field to the list of fields to be used
				this.AddUsedField("module_id");
			}
		}

		public int? Channel
		{
			get { return _channel; }
			set
			{
				_channel = (int?) value;
				//add field to the list of fields to be used
				this.AddUsedField("channel");
			}
		}

		public int? Pic_id
		{
			get { return _pic_id; }
			set
			{
				_pic_id = (int?) value;
				//add field to the list of fields to be used
				this.AddUsedField("pic_id");
			}
		}

		public string Detector_channel
		{
			get { return _detector_channel; }
			set
			{
				_detector_channel = (String) value;
				//add field to the list of fields to be used
				this.AddUsedField("detector_channel");
			}
		}

		public string Signal_ai
		{
			get { return _signal_ai; }
			set
			{
				_signal_ai = (String) value;
				//add field to the list of fields to be used
				this.AddUsedField("signal_ai");
			}
		}

		public string Balance_ao
		{
			get { return _balance_ao; }
			set
			{
				_balance_ao = (String) value;
				//add field to the list of fields to be used
				this.AddUsedField("balance_ao");
			}
		}

		public string Gain_do
		{
			get { return _gain_do; }
			set
			{
				_gain_do = (String) value;
				//add field to the list of fields to be used
				this.AddUsedField("gain_do");
			}
		}

		public string Flamesense_di
		{
			get { return _flamesense_di; }
			set
			{
				_flamesense_di = (String) value;
				//add field to the list of fields to be used
				this.AddUsedField("flamesense_di");
			}
		}

		public string Flameignite_do
		{
			get { return _flameignite_do; }
			set
			{
				_flameignite_do = (String) value;
				//add field to the list of fields to be used
				this.AddUsedField("flameignite_do");
			}
		}


		#endregion Properties

		/// <summary>
		/// Reports only the primary key, with a trailing ", ", for example "DaoGcSysDetectorCfg:
		/// hrdwr_id=abc, ".
		/// </summary>
		public override string ToString()
		{
			string str = "DaoGcSysDetectorCfg: hrdwr_id=" + _hrdwr_id.ToString() + ", ";
			return str;
		}

	} // class DaoGcSysDetectorCfg
}//namespace
