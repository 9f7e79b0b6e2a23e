using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Data;
using global::System.Runtime.Serialization;
using global::DbAccess;
using global::DbAccess.Attributes;
using global::Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using global::Siemens.MelveTra.GC.Common.Exceptions;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{ // namespace
    /// <summary>
    /// DaoGcSysDviDi Data Access Object (DAO) - generated 02/13/2009 16:15:01
    /// </summary>

    				// This code has been automatically generated from the DaoGcSysDviDi.dao file
				// Class DaoGcSysDviDi belongs to module default. Its database representation is Table.
                                              
    [Serializable]
    internal class DaoGcSysDviDi : DaoGcBase
    { // class

                /// <summary>
        /// Gettor/Settor for Hrdwr_id property (Column ID: HRDWR_ID) 
        /// </summary>
	/// <value>The hrdwr_id of the DaoGcSysDviDi, column name: hrdwr_id,
        /// required: false, type: String(50).</value>
        /// <remarks>
        /// Auto generated 02/13/2009 16:15:01
        /// </remarks>
        public string Hrdwr_id
        { // property
            // Returns "" rather than null until assigned, because the backing field starts as "".
            // Reading it cannot tell "never set" from "set to empty".
            get {
		// Beware: edited.
                return _hrdwr_id;
            } // get
            // Any assignment, even of "" or the current value, marks hrdwr_id as used, so it will
            // be written. Skip the assignment to leave the column untouched.
            set { // set
                // The value is stored before the field is marked as used, so the record never
                // lists a field as used while it still holds the old value.
                _hrdwr_id = value;

				// Set that this field has been used:
                AddUsedField("hrdwr_id");

			} // set
        } // property

        /// <summary>
        /// Gettor/Settor for Adhref property (Column ID: ADHREF) 
        /// </summary>
	/// <value>The adhref of the DaoGcSysDviDi, column name: adhref,
        /// required: false, type: Int(32).</value>
        /// <remarks>
        /// Auto generated 02/13/2009 16:15:01
        /// </remarks>
        public int? Adhref
        { // property
            // Returns null until assigned.
            get {
		// Beware: edited.
                return _adhref;
            } // get
            // AddUsedField gets the lowercase column name, not the property name. Renaming the
            // property must not change this string.
            set { // set
                // Assigning null still marks adhref as used, so a write would send null instead of
                // leaving the column alone.
                _adhref = value;

				// Set that this field has been used:
                AddUsedField("adhref");

			} // set
        } // property

        /// <summary>
        /// Gettor/Settor for Status property (Column ID: STATUS) 
        /// </summary>
	/// <value>The status of the DaoGcSysDviDi, column name: status,
        /// required: false, type: Int(32).</value>
        /// <remarks>
        /// Auto generated 02/13/2009 16:15:01
        /// </remarks>
        public int? Status
        { // property
            // Returns null until assigned, or after null has been assigned.
            get {
		// Beware: edited.
                return _status;
            } // get
            // Marks status as used on every assignment, including null and repeated equal values.
            set { // set
                _status = value;

				// Set that this field has been used:
                AddUsedField("status");

			} // set
        } // property

        /// <summary>
        /// Gettor/Settor for Exclusive property (Column ID: EXCLUSIVE) 
        /// </summary>
	/// <value>The exclusive of the DaoGcSysDviDi, column name: exclusive,
        /// required: false, type: Bit.</value>
        /// <remarks>
        /// Auto generated 02/13/2009 16:15:01
        /// </remarks>
        public Boolean? Exclusive
        { // property
            get {
		// Beware: edited.
                return _exclusive;
            } // get
            // Marks exclusive as used whether true, false or null is assigned.
            set { // set
                _exclusive = value;

				// Set that this field has been used:
                AddUsedField("exclusive");

			} // set
        } // property

        /// <summary>
        /// Gettor/Settor for Type property (Column ID: TYPE) 
        /// </summary>
	/// <value>The type of the DaoGcSysDviDi, column name: type,
        /// required: false, type: Int(32).</value>
        /// <remarks>
        /// Auto generated 02/13/2009 16:15:01
        /// </remarks>
        public int? Type
        { // property
            get {
		// Beware: edited.
                return _type;
            } // get
            // The tracked name is the column "type". It differs from the property name only in
            // case.
            set { // set
                _type = value;

				// Set that this field has been used:
                AddUsedField("type");

			} // set
        } // property

        /// <summary>
        /// Gettor/Settor for Chanformat property (Column ID: CHANFORMAT) 
        /// </summary>
	/// <value>The chanformat of the DaoGcSysDviDi, column name: chanformat,
        /// required: false, type: Int(32).</value>
        /// <remarks>
        /// Auto generated 02/13/2009 16:15:01
        /// </remarks>
        public int? Chanformat
        { // property
            get {
		// Beware: edited.
                return _chanformat;
            } // get
            // Marks chanformat as used on every assignment.
            set { // set
                _chanformat = value;

				// Set that this field has been used:
                AddUsedField("chanformat");

			} // set
        } // property

        /// <summary>
        /// Gettor/Settor for Value property (Column ID: VALUE) 
        /// </summary>
	/// <value>The value of the DaoGcSysDviDi, column name: value,
        /// required: false, type: Bit.</value>
        /// <remarks>
        /// Auto generated 02/13/2009 16:15:01
        /// </remarks>
        public Boolean? Value
        { // property
            // Returns null until assigned. null is distinct from false here.
            get {
		// Beware: edited.
                return _value;
            } // get
            // The property is named Value, so inside this setter "value" is the incoming argument
            // and "_value" is the field. Keep the two distinct when editing.
            set { // set
                _value = value;

				// Set that this field has been used:
                AddUsedField("value");

			} // set
        } // property

        /// <summary>
        /// Gettor/Settor for Scanenable property (Column ID: SCANENABLE) 
        /// </summary>
	/// <value>The scanenable of the DaoGcSysDviDi, column name: scanenable,
        /// required: false, type: Bit.</value>
        /// <remarks>
        /// Auto generated 02/13/2009 16:15:01
        /// </remarks>
        public Boolean? Scanenable
        { // property
            get {
		// Beware: edited.
                return _scanenable;
            } // get
            // Marks scanenable as used on every assignment, including null.
            set { // set
                _scanenable = value;

				// Set that this field has been used:
                AddUsedField("scanenable");

			} // set
        } // property

        /// <summary>
        /// Gettor/Settor for Scanrate property (Column ID: SCANRATE) 
        /// </summary>
	/// <value>The scanrate of the DaoGcSysDviDi, column name: scanrate,
        /// required: false, type: Int(32).</value>
        /// <remarks>
        /// Auto generated 02/13/2009 16:15:01
        /// </remarks>
        public int? Scanrate
        { // property
            get {
		// Beware: edited.
                return _scanrate;
            } // get
            // Marks scanrate as used. No range check is done on the rate.
            set { // set
                _scanrate = value;

				// Set that this field has been used:
                AddUsedField("scanrate");

			} // set
        } // property

        /// <summary>
        /// Gettor/Settor for Dvi_id property (Column ID: DVI_ID) 
        /// </summary>
	/// <value>The dvi_id of the DaoGcSysDviDi, column name: dvi_id,
        /// required: false, type: Int(32).</value>
        /// <remarks>
        /// Auto generated 02/13/2009 16:15:01
        /// </remarks>
        public int? Dvi_id
        { // property
            // Returns null until assigned.
            get {
		// Beware: edited.
                return _dvi_id;
            } // get
            // Marks dvi_id as used on every assignment.
            set { // set
                _dvi_id = value;

				// Set that this field has been used:
                AddUsedField("dvi_id");

			} // set
        } // property

        /// <summary>
        /// Returns a string representation of the DaoGcSysDviDi.
        /// </summary>
        /// <returns>Returns the string representation of the DaoGcSysDviDi.</returns>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// 
        /// NOTE: This should be called only for debugging purposes. It might not provide
        /// the complete state of the DaoGcSysDviDi.
        /// </remarks>
        public override string ToString() { // ToString 
            // Shows only hrdwr_id, with a trailing ", ". With nothing set this yields
            // "DaoGcSysDviDi: hrdwr_id=, ". Any other field must be appended here to be visible.
            return 
 				// Beware: customized. Starting DaoGcSysDviDi
                "DaoGcSysDviDi: hrdwr_id=" + _hrdwr_id + ", "; // ToString
        } // ToString

		// Storage for property hrdwr_id (Hrdwr_id) 

		private string _hrdwr_id = "";

		// Storage for property adhref (Adhref) 

		private int? _adhref = null;

		// Storage for property status (Status) 

		private int? _status = null;

		// Storage for property exclusive (Exclusive) 

		private Boolean? _exclusive = null;

		// Storage for property type (Type) 

		private int? _type = null;

		// Storage for property chanformat (Chanformat) 

		private int? _chanformat = null;

		// Storage for property value (Value) 

		private Boolean? _value = null;

		// Storage for property scanenable (Scanenable) 

		private Boolean? _scanenable = null;

		// Storage for property scanrate (Scanrate) 

		private int? _scanrate = null;

		// Storage for property dvi_id (Dvi_id) 

		private int? _dvi_id = null;

        /// <summary>
        /// Default constructor for the Data Access Object (DAO).
        /// </summary>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01       
        /// </remarks>
        public DaoGcSysDviDi() {
        } // constructor

    } // class
} // namespace
