namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Db entity class DaoGcTrain, the direct image from a row of the table train.
    /// </summary>
	internal class DaoGcTrain : DaoGcBase
    {
            private int _application_id;			// with primary key attribute
            private int _train_id;			// with primary key attribute
            private string _train_name; // string type

        #region Properties

                /// <summary>
		/// application_id is type "int4"<br />
        /// </summary>
		public int Application_id 
        {
            get { return _application_id; }
            set 
            {
                _application_id = value;
                AddUsedField("application_id");
            }
        }
                /// <summary>
		/// train_id is type "int4"<br />
        /// </summary>
		public int Train_id 
        {
            get { return _train_id; }
            set 
            {
                _train_id = value;
                AddUsedField("train_id");
            }
        }
                /// <summary>
		/// train_name is type "varchar"<br />
        /// </summary>
		public string Train_name 
        {
            get { return _train_name; }
            set 
            {
                _train_name = value;
                AddUsedField("train_name");
            }
        }

        #endregion
    }
}
