//---------------------------------------------------------------------------- -
// Generated CS0 file for entity  'DaoGcMsgbuffer '
//---------------------------------------------------------------------------- -
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using Siemens.MelveTra.GC.DbAccess;
    using System;
    using System.Data.SqlTypes;

    /// <summary>
    /// This class provides the Access to the primary key data for the entity -,-
    /// It serves as a filter Object during data query
    /// </summary>
    internal class DaoGcMsgbufferPrimaryKey : SelectionKeyBase
    {
        #region Data Accessors

        /// <summary>
        /// Properties are write-only filter values: each assignment records the value through
        /// AddProperty, and a property never assigned records nothing.
        /// </summary>
        public int Id
        {
            set { AddProperty("Id", value); }
        }

        /// <summary>
        /// Nullable so that null can be recorded as the filter value.
        /// </summary>
        public Nullable<int> Anlz
        {
            set { AddProperty("Anlz", value); }
        }

        public Nullable<int> Application
        {
            set { AddProperty("Application", value); }
        }

        public Nullable<int> Stream
        {
            set { AddProperty("Stream", value); }
        }

        public Nullable<int> Action
        {
            set { AddProperty("Action", value); }
        }

        public string Value
        {
            set { AddProperty("Value", value); }
        }

        #endregion
    }
}
