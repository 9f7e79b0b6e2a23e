namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Db entity class DaoGcTrainElement, the direct image from a row of the table train_element.
    /// </summary>
	internal class DaoGcTrainElement : DaoGcBase
    {
            /// <summary>
            /// The three primary key fields are plain int, so an unset key reads as 0 rather than
            /// null.
            /// </summary>
            private int _application_id;			// with primary key attribute
            private int _train_id;			// with primary key attribute
            private int _element_id;			// with primary key attribute
            /// <summary>
            /// Nullable so that a database NULL can be told apart from 0.
            /// </summary>
            private int? _element_type; // concrete Nullable type
            private int? _element_reference_id; // concrete Nullable type
            private string _element_name; // string type

        #region Constructor

        public DaoGcTrainElement()
        {
        }

        #endregion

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
                // Each setter marks its field as used, including a null assignment; this mark, not
                // the value, is what decides whether the field is written.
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
		/// element_id is type "int4"<br />
        /// </summary>
		public int Element_id 
        {
            get { return _element_id; }
            set 
            {
                _element_id = value;
                AddUsedField("element_id");
            }
        }
                /// <summary>
		/// element_type is type "int4"<br />
        /// </summary>
		public int? Element_type 
        {
            get { return _element_type; }
            set 
            {
                _element_type = value;
                AddUsedField("element_type");
            }
        }
                /// <summary>
		/// element_reference_id is type "int4"<br />
        /// </summary>
		public int? Element_reference_id 
        {
            get { return _element_reference_id; }
            set 
            {
                _element_reference_id = value;
                AddUsedField("element_reference_id");
            }
        }
                /// <summary>
		/// element_name is type "varchar"<br />
        /// </summary>
		public string Element_name 
        {
            get { return _element_name; }
            set 
            {
                _element_name = value;
                AddUsedField("element_name");
            }
        }

        #endregion

        #region view methods

        /// <summary>
        /// Displays object content
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Only the key fields appear here; the trailing separator is left as it stands.
            return "DaoGcTrainElement: application_id=" + _application_id.ToString() + ", train_id=" + _train_id.ToString() + ", element_id=" + _element_id.ToString() + ", ";
        }
        #endregion
    }
}
