using System;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Table: GC_MODBUS_ADDMAP_RESULTS_0 primary key querying wrapper for class DaoGcModbusAddmapResult.
    /// </summary>
    /// <remark>
    /// Only needed if the result of the select shall be ordered by columns different from the primary key columns.
    /// </remark>
    internal class DaoGcModbusAddmapResultPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Set the search key value for primary key column Modbus_Address.
        /// Solely used for database searches.
        /// </summary>
        public int Modbus_address
        {
            // Modbus_address is the only key here that is not nullable, so setting it always adds
            // an int search value. A null criterion cannot be given for it.
            set { AddProperty("Modbus_address", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Slave_address.
        /// Solely used for database searches.
        /// </summary>
        public int? Slave_address
        {
            // The string given to AddProperty is the criterion name. It uses the casing of the
            // property, not the column casing in the summary, and renaming the property does not
            // change it.
            set { AddProperty("Slave_address", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Slave_address2.
        /// Solely used for database searches.
        /// </summary>
        public int? Slave_address2
        {
            // These properties have no getter, so a search value cannot be read back from this
            // object once it is set.
            set { AddProperty("Slave_address2", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Deviceref.
        /// Solely used for database searches.
        /// </summary>
        public string Deviceref
        {
            // String criteria are passed on as given. This setter does not trim them, change their
            // case or check for an empty string.
            set { AddProperty("Deviceref", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Ref_Index.
        /// Solely used for database searches.
        /// </summary>
        public int? Ref_index
        {
            set { AddProperty("Ref_index", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Host_Tagname.
        /// Solely used for database searches.
        /// </summary>
        public string Host_tagname
        {
            set { AddProperty("Host_tagname", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Description.
        /// Solely used for database searches.
        /// </summary>
        public string Description
        {
            set { AddProperty("Description", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Data_Type.
        /// Solely used for database searches.
        /// </summary>
        public string Data_type
        {
            set { AddProperty("Data_type", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Anlz.
        /// Solely used for database searches.
        /// </summary>
        public int? Anlz
        {
            // Anlz, Application and Stream appear as criteria here and as columns in the message
            // buffer record.
            set { AddProperty("Anlz", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Application.
        /// Solely used for database searches.
        /// </summary>
        public int? Application
        {
            set { AddProperty("Application", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Stream.
        /// Solely used for database searches.
        /// </summary>
        public int? Stream
        {
            set { AddProperty("Stream", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Result.
        /// Solely used for database searches.
        /// </summary>
        public int? Result
        {
            set { AddProperty("Result", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Scale_Factor.
        /// Solely used for database searches.
        /// </summary>
        public int? Scale_factor
        {
            set { AddProperty("Scale_factor", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Bad_Value.
        /// Solely used for database searches.
        /// </summary>
        public int? Bad_value
        {
            set { AddProperty("Bad_value", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Value.
        /// Solely used for database searches.
        /// </summary>
        public string Value
        {
            set { AddProperty("Value", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column LastReceived.
        /// Solely used for database searches.
        /// </summary>
        public DateTime? Lastreceived
        {
            // Lastreceived is a nullable DateTime handed to AddProperty unchanged. No rounding or
            // time-zone conversion happens here.
            set { AddProperty("Lastreceived", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Value_Type.
        /// Solely used for database searches.
        /// </summary>
        public string Value_type
        {
            set { AddProperty("Value_type", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Initvalue.
        /// Solely used for database searches.
        /// </summary>
        public string Initvalue
        {
            set { AddProperty("Initvalue", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Configure.
        /// Solely used for database searches.
        /// </summary>
        public bool? Configure
        {
            // Configure takes a nullable bool, so its search value can be true, false or null.
            set { AddProperty("Configure", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Write_Offset.
        /// Solely used for database searches.
        /// </summary>
        public int? Write_offset
        {
            set { AddProperty("Write_offset", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Binref.
        /// Solely used for database searches.
        /// </summary>
        public int? Binref
        {
            set { AddProperty("Binref", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Binref2.
        /// Solely used for database searches.
        /// </summary>
        public int? Binref2
        {
            set { AddProperty("Binref2", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column EUHIREF.
        /// Solely used for database searches.
        /// </summary>
        public int? Euhiref
        {
            set { AddProperty("Euhiref", value); }
        }

        /// <summary>
        /// Set the search key value for primary key column Euhi_Address.
        /// Solely used for database searches.
        /// </summary>
        public int? Euhi_address
        {
            // Each setter only records a name and a value. What the selection does with them
            // depends on how the base class handles added properties.
            set { AddProperty("Euhi_address", value); }
        }
    }
}
