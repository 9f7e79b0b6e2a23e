using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    ///<summary>
    /// Data access class (dao) for table 'gc_sys_ai'.
    ///</summary>
    internal class DaoGcSysAi : DaoGcBase
    {
        #region Backing Fields
        /// <summary>
        /// Starts as empty rather than null so ToString can call _hrdwr_id.ToString() before the
        /// setter runs. Setting it to null makes ToString throw NullReferenceException.
        /// </summary>
        private string _hrdwr_id = "";
        /// <summary>
        /// Columns never set read back as null. A getter cannot tell an unset column from one
        /// explicitly set to null; only the used-field record can.
        /// </summary>
        private int? _adhref = null;
        private int? _status = null;
        private bool? _exclusive = null;
        private int? _type = null;
        private int? _chanformat = null;
        private DateTime? _timestamp = null;
        private double? _fracfs_value = null;
        private int? _rawvalue = null;
        private int? _datatype = null;
        private bool? _scanenable = null;
        private int? _scanrate = null;
        #endregion Backing Fields
		
		#region Dao Properties

		/// <summary>
        /// Column 'hrdwr_id'.
		/// This property must be set to a value of not null.
        /// </summary>
		public string Hrdwr_id 
		{
			get{ return _hrdwr_id; }
			set
			{ 
				_hrdwr_id = value;
                // Marks the column as used even when the value is null or unchanged. The string is
                // the lowercase column name, not the property name, so it must match the table
                // column.
                AddUsedField("hrdwr_id");
			}
		}
		/// <summary>
        /// Column 'adhref'.
		/// This property may be set to null.
        /// </summary>
		public int? Adhref 
		{
			get{ return _adhref; }
			set
			{ 
				_adhref = value;
                AddUsedField("adhref");
			}
		}
		/// <summary>
        /// Column 'status'.
		/// This property may be set to null.
        /// </summary>
		public int? Status 
		{
			get{ return _status; }
			set
			{ 
				_status = value;
                AddUsedField("status");
			}
		}
		/// <summary>
        /// Column 'exclusive'.
		/// This property may be set to null.
        /// </summary>
		public bool? Exclusive 
		{
			get{ return _exclusive; }
			set
			{ 
				_exclusive = value;
                AddUsedField("exclusive");
			}
		}
		/// <summary>
        /// Column 'type'.
		/// This property may be set to null.
        /// </summary>
		public int? Type 
		{
			get{ return _type; }
			set
			{ 
				_type = value;
                AddUsedField("type");
			}
		}
		/// <summary>
        /// Column 'chanformat'.
		/// This property may be set to null.
        /// </summary>
		public int? Chanformat 
		{
			get{ return _chanformat; }
			set
			{ 
				_chanformat = value;
                AddUsedField("chanformat");
			}
		}
		/// <summary>
        /// Column 'timestamp'.
		/// This property may be set to null.
        /// </summary>
		public DateTime? Timestamp 
		{
			get{ return _timestamp; }
			set
			{ 
				_timestamp = value;
                AddUsedField("timestamp");
			}
		}
		/// <summary>
        /// Column 'fracfs_value'.
		/// This property may be set to null.
        /// </summary>
		public double? Fracfs_value 
		{
			get{ return _fracfs_value; }
			set
			{ 
				_fracfs_value = value;
                AddUsedField("fracfs_value");
			}
		}
		/// <summary>
        /// Column 'rawvalue'.
		/// This property may be set to null.
        /// </summary>
		public int? Rawvalue 
		{
			get{ return _rawvalue; }
			set
			{ 
				_rawvalue = value;
                AddUsedField("rawvalue");
			}
		}
		/// <summary>
        /// Column 'datatype'.
		/// This property may be set to null.
        /// </summary>
		public int? Datatype 
		{
			get{ return _datatype; }
			set
			{ 
				_datatype = value;
                AddUsedField("datatype");
			}
		}
		/// <summary>
        /// Column 'scanenable'.
		/// This property may be set to null.
        /// </summary>
		public bool? Scanenable 
		{
			get{ return _scanenable; }
			set
			{ 
				_scanenable = value;
                AddUsedField("scanenable");
			}
		}
		/// <summary>
        /// Column 'scanrate'.
		/// This property may be set to null.
        /// </summary>
		public int? Scanrate 
		{
			get{ return _scanrate; }
			set
			{ 
				_scanrate = value;
                AddUsedField("scanrate");
			}
		}
        #endregion Dao Properties

        #region ToString
        public override string ToString()
        {
            // Reports only the hardware id; the other columns are left out.
            return "DaoGcSysAi: hrdwr_id=" + _hrdwr_id.ToString() + ", ";
        }
        #endregion ToString
    }
}
