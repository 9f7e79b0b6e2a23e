/*
 * Holds one detector configuration record as typed fields, most of them nullable. Every setter
 * stores the value and then reports the column's lowercase name to DaoGcBase.AddUsedField, so the
 * base class learns which columns a caller has assigned. Getters report nothing, and the starting
 * values set by field initializers are never reported.
 */
#region using

using System;

#endregion

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSysDetectorCfg : DaoGcBase
    {
		#region members

        /// <summary>
        /// This field starts as an empty string rather than null, unlike all the others. ToString
        /// calls ToString on it directly, so assigning null through Hrdwr_id makes ToString throw a
        /// NullReferenceException.
        /// </summary>
        private System.String _hrdwr_id = "";
		public System.String Hrdwr_id
		{ 
            get { return _hrdwr_id; }
            // AddUsedField runs on every assignment, including an assignment of null, so a column
            // can be marked as used while its value is still empty.
            set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
        }

        private System.Nullable<Int32> _type = null;
		public System.Nullable<Int32> Type
		{ 
            get { return _type; }
            set { _type = value; AddUsedField("type"); }
        }

        private System.Nullable<Int32> _status = null;
		public System.Nullable<Int32> Status
		{ 
            get { return _status; }
            set { _status = value; AddUsedField("status"); }
        }

        private System.String _module_id = null;
		public System.String Module_id
		{ 
            get { return _module_id; }
            set { _module_id = value; AddUsedField("module_id"); }
        }

        private System.Nullable<Int32> _channel = null;
		public System.Nullable<Int32> Channel
		{ 
            get { return _channel; }
            set { _channel = value; AddUsedField("channel"); }
        }

        private System.Nullable<Int32> _pic_id = null;
		public System.Nullable<Int32> Pic_id
		{ 
            get { return _pic_id; }
            set { _pic_id = value; AddUsedField("pic_id"); }
        }

        private System.String _detector_channel = null;
		public System.String Detector_channel
		{ 
            get { return _detector_channel; }
            set { _detector_channel = value; AddUsedField("detector_channel"); }
        }

        private System.String _signal_ai = null;
		public System.String Signal_ai
		{ 
            get { return _signal_ai; }
            set { _signal_ai = value; AddUsedField("signal_ai"); }
        }

        private System.String _balance_ao = null;
		public System.String Balance_ao
		{ 
            get { return _balance_ao; }
            set { _balance_ao = value; AddUsedField("balance_ao"); }
        }

        private System.String _gain_do = null;
		public System.String Gain_do
		{ 
            get { return _gain_do; }
            set { _gain_do = value; AddUsedField("gain_do"); }
        }

        private System.String _flamesense_di = null;
		public System.String Flamesense_di
		{ 
            get { return _flamesense_di; }
            set { _flamesense_di = value; AddUsedField("flamesense_di"); }
        }

        private System.String _flameignite_do = null;
		public System.String Flameignite_do
		{ 
            get { return _flameignite_do; }
            set { _flameignite_do = value; AddUsedField("flameignite_do"); }
        }


        #endregion


        #region toString
        /// <summary>
        /// Only hrdwr_id is printed, and the result always ends with a comma and a space: with
        /// Hrdwr_id set to "D1", the result is "DaoGcSysDetectorCfg: hrdwr_id=D1, ".
        /// </summary>
        public override string ToString()
        {
            return "DaoGcSysDetectorCfg: " + 
			"hrdwr_id=" + _hrdwr_id.ToString() + ", " +
			""; 
        }
        #endregion
    }
}
