namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Db entity class DaoGcTrustedConnection, the direct image from a row of the table trusted_connection.
    /// </summary>
	internal class DaoGcTrustedConnection : DaoGcBase
    {
            private int? _machine;			// with primary key attribute
            private string _users;
            private string _client_types;
            private string _description;

        #region Properties

                /// <summary>
		/// machine is type "int4"<br />
        /// </summary>
		public int? Machine 
        {
            get { return _machine; }
            set 
            {
                _machine = value;
                AddUsedField("machine");
            }
        }
                /// <summary>
		/// users is type "varchar"<br />
        /// </summary>
		public string Users 
        {
            get { return _users; }
            set 
            {
                _users = value;
                AddUsedField("users");
            }
        }
                /// <summary>
		/// client_types is type "varchar"<br />
        /// </summary>
		public string Client_types 
        {
            get { return _client_types; }
            set 
            {
                _client_types = value;
                AddUsedField("client_types");
            }
        }
                /// <summary>
		/// description is type "varchar"<br />
        /// </summary>
		public string Description 
        {
            get { return _description; }
            set 
            {
                _description = value;
                AddUsedField("description");
            }
        }

        #endregion
    }
}
