using System;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Dataclass to read/insert/update entries in the table GcPrinter
	/// </summary>
	internal class DaoGcPrinter : DaoGcBase
	{ 

#region ctor
		public DaoGcPrinter() 
		{
		}
#endregion

        #region private fields
            #region valueFields
            /// <summary>
            /// Plain int, not int?, so an unset key reads as 0. Only the used-field record tells a
            /// never-set id apart from a real id 0.
            /// </summary>
            private int _printer_id;
            private string _printer_name;
            private string _address;
            #endregion

            #region dirtyFlags
            #endregion
        #endregion

		#region Properties

		/// <summary>
		/// Printer_id
        /// ColumnName:printer_id
        /// Description:     ColumnType:int4,key
		/// Required: true
		/// </summary>
		public int Printer_id
		{
			get
			{
				return _printer_id;
            }
            set
			{
				_printer_id = value;
				// Records the column as set. The literal is the lowercase column name, not the
				// property name, and must be kept in step with the table column if either is
				// renamed.
				AddUsedField("printer_id");
			}
		}

		/// <summary>
		/// Printer_name
        /// ColumnName:printer_name
        /// Description:     ColumnType:text,
		/// Required: false
		/// </summary>
		public string Printer_name
		{
			get
			{
				return _printer_name;
            }
            set
			{
				_printer_name = value;
				AddUsedField("printer_name");
			}
		}

		/// <summary>
		/// Loop
        /// ColumnName:loop
        /// Description:     ColumnType:int4,
		/// Required: false
		/// </summary>
		public int? Loop
		{
			get
			{
				return _loop;
            }
            set
			{
				_loop = value;
				// Assigning null still records the column as used. That differs from never
				// assigning the property, which leaves the column out of the used fields.
				AddUsedField("loop");
			}
		}

		/// <summary>
		/// Unit
        /// ColumnName:unit
        /// Description:     ColumnType:int4,
		/// Required: false
		/// </summary>
		public int? Unit
		{
			get
			{
				return _unit;
            }
            set
			{
				_unit = value;
				AddUsedField("unit");
			}
		}

		/// <summary>
		/// Address
        /// ColumnName:address
        /// Description:     ColumnType:text,
		/// Required: false
		/// </summary>
		public string Address
		{
			get
			{
				return _address;
            }
            set
			{
				_address = value;
				AddUsedField("address");
			}
		}

		/// <summary>
		/// Status
        /// ColumnName:status
        /// Description:     ColumnType:int4,
		/// Required: false
		/// </summary>
		public int? Status
		{
			get
			{
				return _status;
            }
            set
			{
				_status = value;
				AddUsedField("status");
			}
		}

		/// <summary>
		/// Lastused
        /// ColumnName:lastused
        /// Description:     ColumnType:timestamp,
		/// Required: false
		/// </summary>
		public DateTime? Lastused
		{
			get
			{
				return _lastused;
            }
            set
			{
				_lastused = value;
				AddUsedField("lastused");
			}
		}

		/// <summary>
		/// Adhref
        /// ColumnName:adhref
        /// Description:     ColumnType:int4,
		/// Required: false
		/// </summary>
		public int? Adhref
		{
			get
			{
				return _adhref;
            }
            set
			{
				_adhref = value;
				AddUsedField("adhref");
			}
		}

		/// <summary>
		/// Type
        /// ColumnName:type
        /// Description:     ColumnType:int4,
		/// Required: false
		/// </summary>
		public int? Type
		{
			get
			{
				return _type;
            }
            set
			{
				_type = value;
				AddUsedField("type");
			}
		}

		/// <summary>
		/// Alarms_def
        /// ColumnName:alarms_def
        /// Description:     ColumnType:bool,
		/// Required: false
		/// </summary>
		public bool? Alarms_def
		{
			get
			{
				return _alarms_def;
            }
            set
			{
				_alarms_def = value;
				AddUsedField("alarms_def");
			}
		}

		/// <summary>
		/// Results_def
        /// ColumnName:results_def
        /// Description:     ColumnType:bool,
		/// Required: false
		/// </summary>
		public bool? Results_def
		{
			get
			{
				return _results_def;
            }
            set
			{
				_results_def = value;
				AddUsedField("results_def");
			}
		}

		/// <summary>
		/// Calibration_def
        /// ColumnName:calibration_def
        /// Description:     ColumnType:bool,
		/// Required: false
		/// </summary>
		public bool? Calibration_def
		{
			get
			{
				return _calibration_def;
            }
            set
			{
				_calibration_def = value;
				AddUsedField("calibration_def");
			}
		}
        #endregion

        #region value fields
        /// <summary>
        /// Nullable columns start as null, so their getters return null until assigned. Reading a
        /// property never records it as used.
        /// </summary>
        private int? _loop = null;
        private int? _unit = null;
        private int? _status = null;
        private DateTime? _lastused = null;
        private int? _adhref = null;
        private int? _type = null;
        private bool? _alarms_def = null;
        private bool? _results_def = null;
        private bool? _calibration_def = null;
        #endregion

        #region dirty fields
        #endregion
		#region Overriden methods

		/// <summary>
		/// creates a string representation of the object identifing it
		/// </summary>
		public override string ToString()
		{
			// Identifies the record by its key only. It shows printer_id=0 when Printer_id was
			// never set, and the text always ends with ", ".
			return "DaoGcPrinter: "  + "printer_id=" + _printer_id.ToString() + ", "  ;
        }
		#endregion
    }
}
