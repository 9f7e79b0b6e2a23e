using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region Data Access Object for table gc_dataconnection
    /// <summary>
    /// Data class for a record in the gc_dataconnection table.
    /// </summary>
    /// <example>
    /// Fetch a record with the data class 'DaoGcDataconnection'
    /// by way of the record key 'DaoGcDataconnectionPrimaryKey':
    /// <code>
    ///   DaoGcDataconnectionPrimaryKey daoKey = new DaoGcDataconnectionPrimaryKey();
    ///   daoKey.SomeKeyField = "1"; // set key fields
    ///   DaoGcDataconnection daoRecord = DaoGcDataconnection.Fetch(daoKey);
    /// 
    /// Or:
    /// 
    ///   DaoGcDataconnection daoRecord = new DaoGcDataconnection();
    ///   daoRecord.Fetch(someValue); // (will work only if there's one primary key field)
    /// </code>
    /// 
    /// Create data object and insert new record:
    /// <code>
    ///   DaoGcDataconnection daoRecord = new DaoGcDataconnection();
    ///   daoRecord.SomeField = "some value"; // set fields
    ///   daoRecord.SomeValue = "some value";
    ///   daoRecord.Insert();    // <-- save it to data base!
    /// </code>
    /// 
    /// Create data object and update existing record:
    /// <code>
    ///   DaoGcDataconnectionPrimaryKey daoKey = new DaoGcDataconnectionPrimaryKey();
    ///   daoKey.SomeKeyField = "1"; // set key fields
    ///   DaoGcDataconnection daoRecord = DaoGcDataconnection.Fetch(daoKey); // fetch the record
    ///   daoRecord.SomeField = "some value"; // set some fields
    ///   daoRecord.SomeValue = "some value";
    ///   daoRecord.Update();    // <-- save it to data base!
    /// 
    /// Or delete all matching records:
    ///   DaoGcDataconnectionPrimaryKey daoKey = new DaoGcDataconnectionPrimaryKey();
    ///   daoKey.SomeKeyField = "1"; // set key fields
    ///   DaoGcDataconnection.Delete(daoKey); // <-- delete all matching records!
    /// 
    /// Or delete a single record by its id (which must be a single-field primary key):
    ///   DaoGcDataconnectionPrimaryKey daoKey = new DaoGcDataconnectionPrimaryKey();
    ///   daoKey.SomeKeyField = "1"; // set key fields
    ///   DaoGcDataconnection daoRecord = DaoGcDataconnection.Fetch(daoKey); // fetch the record
    ///   daoRecord.Delete();    // <-- delete the record!
    /// 
    /// Or:
    ///   DaoGcBaseWithPrimaryKey daoRecord = DaoGcDataconnection.Fetch(someKeyValue);
    ///   daoRecord.Delete(someIdValue); // <-- delete the record!
    /// </code>
    /// </example>
    internal class DaoGcDataconnection : DaoGcBase
    { 
        /// <summary>
        /// Id is a non-nullable int, so an unset record still reads 0 here but is not marked as
        /// used until the setter runs.
        /// </summary>
        private int _id;
        /// <summary>
        /// Machine is the only nullable numeric column here; null means no machine and stays
        /// distinct from 0.
        /// </summary>
        private int? _machine = null;
        /// <summary>
        /// The string columns are VARCHAR(50); nothing here checks the length, so longer values
        /// reach the database as they are.
        /// </summary>
        private string _username;
        private string _client_type;
        private string _env;
        
        // Field id of column id: Id INT NOT NULL
        // [Primary Key].
        public int Id
        {
            get { return _id; }
            // Each setter also records the lower-case column name through AddUsedField, so
            // assigning a value, even the same one, marks the column as used for later database
            // operations. Writing the private field directly bypasses that tracking.
            set { _id = value; AddUsedField("id"); }
        }

        // Field machine of column machine: Machine INT NULL
        // .
        public int? Machine
        {
            get { return _machine; }
            // Setting null still marks the column as used, so a null can be written on purpose
            // rather than the column being skipped.
            set { _machine = value; AddUsedField("machine"); }
        }

        // Field username of column username: Username VARCHAR(50) NULL
        // .
        public string Username
        {
            get { return _username; }
            set { _username = value; AddUsedField("username"); }
        }

        // Field client_type of column client_type: Client_type VARCHAR(50) NULL
        // .
        public string Client_type
        {
            get { return _client_type; }
            set { _client_type = value; AddUsedField("client_type"); }
        }

        // Field env of column env: Env VARCHAR(50) NULL
        // .
        public string Env
        {
            get { return _env; }
            set { _env = value; AddUsedField("env"); }
        }

        /// <summary>
        /// For debugging.
        /// </summary>
        /// <returns>Data items as string</returns>
        public override string ToString()
        {
            // Only the id is listed; machine, username, client type and env are left out, so two
            // records with the same id print the same text.
            return "DaoGcDataconnection: " +
                   "id=" + _id.ToString() + ", ";
        }
    } // class DaoGcDataconnection
    #endregion // Data Access Object for table gc_dataconnection
}
