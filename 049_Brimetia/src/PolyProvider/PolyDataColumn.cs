/*
 * Holds the description of one result column. Code that reads it sets the name, type, flags and
 * length only through the explicit IPolyColumn setters. Everything else reads them through the
 * public read-only members. DataType maps the reported type to the .NET type used to read values,
 * and the three bool properties each test one bit of the column flags.
 */
namespace Brimetia.PolyProvider
{
    using System;
    using Brimetia.PolyAPI;
    using Brimetia.Polyhedra;

    /// <summary>
    /// Description of one result column as the server reports it in a statement reply.
    /// </summary>
    public class PolyDataColumn : IPolyColumn
    {
        /// <summary>
        /// Stays null, and the numeric fields stay at their zero or default values, until they are
        /// set through IPolyColumn.
        /// </summary>
        private string m_name;
        private PolyDbType m_type;
        private PolyColumnFlags m_flags;
        private int m_length;

        public string ColumnName
        {
            get { return m_name; }
        }

        public int MaxLength
        {
            get { return m_length; }
        }

        public PolyDbType PolyType
        {
            get { return m_type; }
        }

        /// <summary>
        /// The .NET type that values of this column are read as.
        /// </summary>
        public Type DataType
        {
            get
            {
                switch (m_type)
                {
                    case PolyDbType.Integer: return typeof(int);
                    case PolyDbType.Char: return typeof(string);
                    case PolyDbType.Float: return typeof(double);
                    case PolyDbType.Boolean: return typeof(bool);
                    case PolyDbType.Binary: return typeof(byte[]);
                    case PolyDbType.DateTime: return typeof(DateTime);
                    // Any type not listed, including values added to PolyDbType later, reads as
                    // object.
                    default: return typeof(object);
                }
            }
        }

        public bool IsPrimary
        {
            // Each flag is its own bit, so Primary and Nullable can both be set on one column.
            get { return (m_flags & PolyColumnFlags.Primary) != 0; }
        }

        public bool AllowDBNull
        {
            get { return (m_flags & PolyColumnFlags.Nullable) != 0; }
        }

        public bool ReadOnly
        {
            // The test is inverted here: a column is read-only whenever the Updateable bit is
            // clear, which includes a column whose flags are all zero.
            get { return (m_flags & PolyColumnFlags.Updateable) == 0; }
        }

        /// <summary>
        /// These setters are explicit interface members, so code that holds a PolyDataColumn must
        /// cast to IPolyColumn to change the column.
        /// </summary>
        string IPolyColumn.Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        PolyDbType IPolyColumn.Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        PolyColumnFlags IPolyColumn.Flags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }

        int IPolyColumn.Length
        {
            get { return m_length; }
            set { m_length = value; }
        }
    }
}
