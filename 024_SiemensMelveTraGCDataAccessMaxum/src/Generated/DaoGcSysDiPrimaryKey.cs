namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region Using directives

    #endregion

    /// <summary>	
    /// This class is the primary key DAO class for the Data Access Object 'GcSysDi'.
    /// </summary>
    /// <remarks>
    /// A primary key instance may be handed over to the 'Access Data Object` methods
    ///		Select
    ///		Insert
    ///		Update
    ///		Delete
    /// In other situations the primary key surplus. A Dao is able to create and return
    /// its primary key.
    /// </remarks>
    internal class DaoGcSysDiPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// The properties are write-only. Each assignment passes its name and value to AddProperty,
        /// so a key holds only the fields that were set. Assigning null still passes the name, with
        /// a null value. The names are capitalized like the properties, unlike the lowercase names
        /// DaoGcSysDo records.
        /// </summary>
        public string Hrdwr_id
        {
            set { base.AddProperty("Hrdwr_id", value); }
        }

        public int? Adhref
        {
            set { base.AddProperty("Adhref", value); }
        }

        public int? Status
        {
            set { base.AddProperty("Status", value); }
        }

        public bool? Exclusive
        {
            set { base.AddProperty("Exclusive", value); }
        }

        public int? Type
        {
            set { base.AddProperty("Type", value); }
        }

        public int? Chanformat
        {
            set { base.AddProperty("Chanformat", value); }
        }

        public System.DateTime? Timestamp
        {
            set { base.AddProperty("Timestamp", value); }
        }

        public bool? Value
        {
            set { base.AddProperty("Value", value); }
        }

        public bool? Scanenable
        {
            set { base.AddProperty("Scanenable", value); }
        }

        public int? Scanrate
        {
            set { base.AddProperty("Scanrate", value); }
        }
    }
}
