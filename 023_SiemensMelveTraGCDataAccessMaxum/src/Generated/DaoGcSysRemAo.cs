using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// DAO class for GC_SYS_REM_AO.
    /// </summary>
    internal class DaoGcSysRemAo  : DaoGcBase
    {
        #region Properties

		/// <summary>
        /// Gets or sets Hrdwr_id
        /// </summary>
        public string Hrdwr_id 
        { 
            // Hrdwr_id starts as "" rather than null, so reading it before any assignment returns
            // an empty string, and the column is still not marked as used.
            get { return _hrdwr_id; }
            // Every setter records its column name through AddUsedField, even when the value is
            // null or unchanged, so assigning null still marks the column as set; the names are
            // the lower-case column names, not the property names.
            set { this._hrdwr_id = value; AddUsedField("hrdwr_id"); }
        }
		/// <summary>
        /// Gets or sets Adhref
        /// </summary>
        public int? Adhref 
        { 
            get { return _adhref; }
            // Reading a property never marks it, and the backing fields start out as null
            // (Hrdwr_id as ""), so a getter cannot tell an unset column from one set to null.
            set { this._adhref = value; AddUsedField("adhref"); }
        }
		/// <summary>
        /// Gets or sets Status
        /// </summary>
        public int? Status 
        { 
            get { return _status; }
            set { this._status = value; AddUsedField("status"); }
        }
		/// <summary>
        /// Gets or sets Exclusive
        /// </summary>
        public bool? Exclusive 
        { 
            get { return _exclusive; }
            set { this._exclusive = value; AddUsedField("exclusive"); }
        }
		/// <summary>
        /// Gets or sets Type
        /// </summary>
        public int? Type 
        { 
            get { return _type; }
            set { this._type = value; AddUsedField("type"); }
        }
		/// <summary>
        /// Gets or sets Chanformat
        /// </summary>
        public int? Chanformat 
        { 
            get { return _chanformat; }
            set { this._chanformat = value; AddUsedField("chanformat"); }
        }
		/// <summary>
        /// Gets or sets Fracfs_value
        /// </summary>
        public double? Fracfs_value 
        { 
            get { return _fracfs_value; }
            set { this._fracfs_value = value; AddUsedField("fracfs_value"); }
        }
		/// <summary>
        /// Gets or sets Rawvalue
        /// </summary>
        public int? Rawvalue 
        { 
            get { return _rawvalue; }
            set { this._rawvalue = value; AddUsedField("rawvalue"); }
        }
		/// <summary>
        /// Gets or sets Rampable
        /// </summary>
        public bool? Rampable 
        { 
            get { return _rampable; }
            set { this._rampable = value; AddUsedField("rampable"); }
        }
		/// <summary>
        /// Gets or sets Datatype
        /// </summary>
        public int? Datatype 
        { 
            get { return _datatype; }
            set { this._datatype = value; AddUsedField("datatype"); }
        }
		/// <summary>
        /// Gets or sets Use_failsafe
        /// </summary>
        public bool? Use_failsafe 
        { 
            get { return _use_failsafe; }
            // Use_failsafe and Failsafe_value are recorded on their own; setting one does not mark
            // the other as used.
            set { this._use_failsafe = value; AddUsedField("use_failsafe"); }
        }
		/// <summary>
        /// Gets or sets Failsafe_value
        /// </summary>
        public double? Failsafe_value 
        { 
            get { return _failsafe_value; }
            set { this._failsafe_value = value; AddUsedField("failsafe_value"); }
        }
		/// <summary>
        /// Gets or sets Rem_hrdwr_id
        /// </summary>
        public string Rem_hrdwr_id 
        { 
            // Rem_hrdwr_id starts as null, unlike Hrdwr_id, so a caller must check for null before
            // using it.
            get { return _rem_hrdwr_id; }
            set { this._rem_hrdwr_id = value; AddUsedField("rem_hrdwr_id"); }
        }
		/// <summary>
        /// Gets or sets Rem_name
        /// </summary>
        public int? Rem_name 
        { 
            get { return _rem_name; }
            set { this._rem_name = value; AddUsedField("rem_name"); }
        }
		/// <summary>
        /// Gets or sets Linkref
        /// </summary>
        public string Linkref 
        { 
            get { return _linkref; }
            set { this._linkref = value; AddUsedField("linkref"); }
        }
		#endregion

		#region Fields

		/// <summary>
        /// Hrdwr_id
        /// </summary>
        private string _hrdwr_id = "";
		
		/// <summary>
        /// Adhref
        /// </summary>
        private int? _adhref = null;
		
		/// <summary>
        /// Status
        /// </summary>
        private int? _status = null;
		
		/// <summary>
        /// Exclusive
        /// </summary>
        private bool? _exclusive = null;
		
		/// <summary>
        /// Type
        /// </summary>
        private int? _type = null;
		
		/// <summary>
        /// Chanformat
        /// </summary>
        private int? _chanformat = null;
		
		/// <summary>
        /// Fracfs_value
        /// </summary>
        private double? _fracfs_value = null;
		
		/// <summary>
        /// Rawvalue
        /// </summary>
        private int? _rawvalue = null;
		
		/// <summary>
        /// Rampable
        /// </summary>
        private bool? _rampable = null;
		
		/// <summary>
        /// Datatype
        /// </summary>
        private int? _datatype = null;
		
		/// <summary>
        /// Use_failsafe
        /// </summary>
        private bool? _use_failsafe = null;
		
		/// <summary>
        /// Failsafe_value
        /// </summary>
        private double? _failsafe_value = null;
		
		/// <summary>
        /// Rem_hrdwr_id
        /// </summary>
        private string _rem_hrdwr_id = null;
		
		/// <summary>
        /// Rem_name
        /// </summary>
        private int? _rem_name = null;
		
		/// <summary>
        /// Linkref
        /// </summary>
        private string _linkref = null;
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// Only _hrdwr_id goes into the text, so two objects that differ in any other column
			// print the same; a null _hrdwr_id prints as nothing after "hrdwr_id=".
			return "DaoGcSysRemAo: " + 
				"hrdwr_id=" + _hrdwr_id + ", ";
		}
		#endregion
    }
}
