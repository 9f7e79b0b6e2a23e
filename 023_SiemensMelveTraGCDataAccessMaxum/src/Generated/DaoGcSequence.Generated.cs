/*
 * Holds one sequence row. Each property keeps its value in a private field, and its setter also
 * reports the lower-case column name to AddUsedField, so the object records which columns a caller
 * has assigned. Reading a property never records anything, and ToString summarizes the row by its
 * application_id and id.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSequence : DaoGcBase
    {
		private int _application_id;
        public int Application_id
        {
            get 
			{ 
				return _application_id; 
			}

            // The name is recorded on every assignment, even when the value is unchanged or the
            // default 0, so an explicit set to zero is still marked as used.
            set { 
				_application_id = value; 
				AddUsedField("application_id");
			} 

        }

		private int _id;
        public int Id
        {
            get 
			{ 
				return _id; 
			}

            set { 
				_id = value; 
				AddUsedField("id");
			} 

        }

		private string _name;
        public string Name
        {
            get 
			{ 
				return _name; 
			}

            set { 
				_name = value; 
				AddUsedField("name");
			} 

        }

		/// <summary>
		/// This starts as null, so an unassigned Type reads as null rather than 0, and its column
		/// is not recorded until the setter runs.
		/// </summary>
		private int? _type = null;
        public int? Type
        {
            get 
			{ 
				return _type; 
			}

            set { 
				_type = value; 
				AddUsedField("type");
			} 

        }

		private bool? _stopatend = null;
        public bool? Stopatend
        {
            get 
			{ 
				return _stopatend; 
			}

            set { 
				_stopatend = value; 
				AddUsedField("stopatend");
			} 

        }

		private int? _return_app = null;
        public int? Return_app
        {
            get 
			{ 
				return _return_app; 
			}

            set { 
				_return_app = value; 
				AddUsedField("return_app");
			} 

        }

		private int? _return_sequence = null;
        public int? Return_sequence
        {
            get 
			{ 
				return _return_sequence; 
			}

            set { 
				_return_sequence = value; 
				AddUsedField("return_sequence");
			} 

        }

		private int? _default_flag = null;
        public int? Default_flag
        {
            get 
			{ 
				return _default_flag; 
			}

            set { 
				_default_flag = value; 
				AddUsedField("default_flag");
			} 

        }

        public override string ToString()
        {
			// Only the two identifying ids are included, and the other fields are left out of the
			// text.
			return "DaoGcSequence: " + "application_id=" + _application_id.ToString()  + ", id=" + _id.ToString()  + ", ";
        }

    }
}
