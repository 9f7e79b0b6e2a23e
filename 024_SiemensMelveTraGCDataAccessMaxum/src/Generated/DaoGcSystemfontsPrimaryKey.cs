namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// Kind of wrapper/helper class to manage keys for this (index file) db table.
    /// Is required by methods that do not expect a complete table row but only an index.
    /// 
    /// Warning: is changed by generator.
    /// </summary>
    internal class DaoGcSystemfontsPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Write-only: each assignment records the value under its column name through AddProperty,
        /// and a property never assigned records nothing.
        /// </summary>
        public string System
        {
            set
            {
                AddProperty( "System", value );
            }
        }
        public string Name
        {
            set
            {
                AddProperty( "Name", value );
            }
        }
        public string Typeface
        {
            set
            {
                AddProperty( "Typeface", value );
            }
        }
        /// <summary>
        /// Nullable, so a null height can be assigned and recorded like any other value.
        /// </summary>
        public double? Height
        {
            set
            {
                AddProperty( "Height", value );
            }
        }
    }
}
