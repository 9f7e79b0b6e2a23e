using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    /// <summary>
    /// Describes one property of a business object: its name, the column it maps to, whether that
    /// column is part of the table's primary key, and the property's type.
    /// </summary>
    public class PropertyDescr
    {
        public string Name { get; set; }
        public string FieldName { get; set; }
        public bool IsPrimaryKey { get; set; }
        public Type DataType { get; set; }
    }
}
