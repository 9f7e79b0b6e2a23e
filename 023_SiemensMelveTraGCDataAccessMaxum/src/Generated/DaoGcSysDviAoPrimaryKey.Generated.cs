using global::System;
using global::System.Data;
using global::Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{ // namespace
    /// <summary>
    /// DaoGcSysDviAoPrimaryKey Data Access Object (Key Class) - generated 02/13/2009 16:15:01
    /// The selection key class can be used to specify optional unique and non-unique indices to access records within a table. It contains an OR list of AND
    /// combined search expressions.  As seen in the below example, the table defines properties used to build search expressions.
    /// 
    /// Example:
    /// 
    /// DaoGcSysDviAoPrimaryKey selectionKey = new DaoGcSysDviAoPrimaryKey();
    /// selectionKey.Hrdwr_id = hrdwrId;
    /// selectionKey.Dvi_id = dviId;
    /// IDataReader reader = myDaoGcSysDviAo.SearchByQuery(selectionKey);
    /// </summary>

    				// This code has been automatically generated from the DaoGcSysDviAo.dao file
				// Name of the Column Object is GCSYSDVI.

                
    internal class DaoGcSysDviAoPrimaryKey : SelectionKeyBase
    { // class
        /// <summary>
        /// Settor for the Hrdwr_id property
        /// </summary>
	/// <value>The Hrdwr_id of the DaoGcSysDviAoPrimaryKey,
        /// column name: hrdwr_id</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public string Hrdwr_id { // field
            // Write-only: a key is only built up, never read back. The name string passed on must
            // match the property name exactly, because it is what identifies the search term in
            // the query model.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Hrdwr_id", value);
            } // set
        } // field

        /// <summary>
        /// Settor for the Adhref property
        /// </summary>
	/// <value>The Adhref of the DaoGcSysDviAoPrimaryKey,
        /// column name: adhref</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public int? Adhref { // field
            // Nullable, so assigning null still calls AddProperty with the name. Leave the
            // property unassigned if it should not be part of the search.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Adhref", value);
            } // set
        } // field


	/// <summary>
        /// Settor for the Status property
        /// </summary>
	/// <value>The Status of the DaoGcSysDviAoPrimaryKey,
        /// column name: status</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public int? Status { // field
            // Each assignment goes straight to AddProperty. Assigning the same property twice
            // makes two calls, and how they combine is left to SelectionKeyBase.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Status", value);
            } // set
        } // field

	/// <summary>
        /// Settor for the Exclusive property
        /// </summary>
	/// <value>The Exclusive of the DaoGcSysDviAoPrimaryKey,
        /// column name: exclusive</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public Boolean? Exclusive { // field
            // A Boolean? term: true, false and null are three distinct values handed on.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Exclusive", value);
            } // set
        } // field

        /// <summary>
        /// Settor for the Type property
        /// </summary>
	/// <value>The Type of the DaoGcSysDviAoPrimaryKey,
        /// column name: type</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public int? Type { // field
            // The name is passed as "Type", the property name, not the lowercase column name
            // "type". The mapping to the column is left to the base class.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Type", value);
            } // set
        } // field

        /// <summary>
        /// Settor for the Chanformat property
        /// </summary>
	/// <value>The Chanformat of the DaoGcSysDviAoPrimaryKey,
        /// column name: chanformat</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public int? Chanformat { // field
            // Same pattern as the other terms. No validation or range check is done here.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Chanformat", value);
            } // set
        } // field

        /// <summary>
        /// Settor for the Fracfs_value property
        /// </summary>
	/// <value>The Fracfs_value of the DaoGcSysDviAoPrimaryKey,
        /// column name: fracfs_value</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public double? Fracfs_value { // field
            // A double term. Matching on exact floating-point equality depends on how the query
            // model builds the comparison.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Fracfs_value", value);
            } // set
        } // field

        /// <summary>
        /// Settor for the Rawvalue property
        /// </summary>
	/// <value>The Rawvalue of the DaoGcSysDviAoPrimaryKey,
        /// column name: rawvalue</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public int? Rawvalue { // field
            // An integer term, passed on as is with no conversion.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Rawvalue", value);
            } // set
        } // field

        /// <summary>
        /// Settor for the Rampable property
        /// </summary>
	/// <value>The Rampable of the DaoGcSysDviAoPrimaryKey,
        /// column name: rampable</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public Boolean? Rampable { // field
            // A Boolean? term, handled the same way as Exclusive.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Rampable", value);
            } // set
        } // field

        /// <summary>
        /// Settor for the Datatype property
        /// </summary>
	/// <value>The Datatype of the DaoGcSysDviAoPrimaryKey,
        /// column name: datatype</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public int? Datatype { // field
            // An integer term, handled the same way as Type and Chanformat.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Datatype", value);
            } // set
        } // field

        /// <summary>
        /// Settor for the Use_failsafe property
        /// </summary>
	/// <value>The Use_failsafe of the DaoGcSysDviAoPrimaryKey,
        /// column name: use_failsafe</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public Boolean? Use_failsafe { // field
            // A Boolean? term, passed on unchanged.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Use_failsafe", value);
            } // set
        } // field

        /// <summary>
        /// Settor for the Failsafe_value property
        /// </summary>
	/// <value>The Failsafe_value of the DaoGcSysDviAoPrimaryKey,
        /// column name: failsafe_value</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public double? Failsafe_value { // field
            // A double term, with the same equality caveat as Fracfs_value.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Failsafe_value", value);
            } // set
        } // field

        /// <summary>
        /// Settor for the Dvi_id property
        /// </summary>
	/// <value>The Dvi_id of the DaoGcSysDviAoPrimaryKey,
        /// column name: dvi_id</value>
        /// <remarks>
        /// Auto generated on 02/13/2009 16:15:01
        /// </remarks>
        public int? Dvi_id { // field
            // Together with Hrdwr_id, this is the pair used in the class example to select a
            // record.
            set {// set
                // propagate the parameter's value to the query model
                AddProperty("Dvi_id", value);
            } // set
        } // field
    } // class
} // namespace
