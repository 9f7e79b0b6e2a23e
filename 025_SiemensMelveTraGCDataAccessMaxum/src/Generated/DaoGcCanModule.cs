namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Db entity class DaoGcCanModule, the direct image from a row of the table can_module.
    /// </summary>
	internal class DaoGcCanModule : DaoGcBase
    {
            private int _node;			// with primary key attribute
            private string _serial_number;
            private int? _status;
            private string _status_di;
            private string _moduleref;

        #region Properties

                /// <summary>
		/// node is type "int4"<br />
        /// </summary>
		public int Node 
        {
            get { return _node; }
            set 
            {
                _node = value;
                AddUsedField("node");
            }
        }
                /// <summary>
		/// serial_number is type "varchar"<br />
        /// </summary>
		public string Serial_number 
        {
            get { return _serial_number; }
            set 
            {
                _serial_number = value;
                AddUsedField("serial_number");
            }
        }
                /// <summary>
		/// status is type "int4"<br />
        /// </summary>
		public int? Status 
        {
            get { return _status; }
            set 
            {
                _status = value;
                AddUsedField("status");
            }
        }
                /// <summary>
		/// status_di is type "varchar"<br />
        /// </summary>
		public string Status_di 
        {
            get { return _status_di; }
            set 
            {
                _status_di = value;
                AddUsedField("status_di");
            }
        }
                /// <summary>
		/// moduleref is type "varchar"<br />
        /// </summary>
		public string Moduleref 
        {
            get { return _moduleref; }
            set 
            {
                _moduleref = value;
                AddUsedField("moduleref");
            }
        }

        #endregion
    }
}
