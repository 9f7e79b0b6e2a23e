namespace Brimetia.PolyProvider
{
    #region Using directives

    using System;
    using System.Data;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.ComponentModel;

    using Diag = System.Diagnostics;

    using Brimetia.PolyAPI;

    using SqlDbType = System.Data.SqlDbType;

    #endregion

    /// <summary>
    /// The PolyProvider implementation of the ADO.NET DbDataReader.
    /// </summary>
    public class PolyDataReader : DbDataReader
    {
        #region Fields

        /// <summary>
        /// The Command that created this Reader.
        /// </summary>
        private PolyCommand    m_command;

        /// <summary>
        /// Columns returned by the query.
        /// </summary>
        private PolyDataColumn[]       m_columns;

        /// <summary>
        /// Statement being executed.
        /// </summary>
        private PolyStatement          m_statement;

        /// <summary>
        /// Number of rows affected by last INSERT, UPDATE or DELETE statement.
        /// </summary>
        private int                    m_rows;

        /// <summary>
        /// Row of data by column.
        /// </summary>
        private object[]               m_fields;

        /// <summary>
        /// Collection of field names.
        /// </summary>
        private Dictionary<string,int> m_names;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a data reader.
        /// </summary>
        /// <param name="cmd">PolyCommand.</param>
        /// <param name="columns">Columns expected from query.</param>
        /// <param name="statement">PolyStatement.</param>
        internal PolyDataReader(PolyCommand cmd, PolyDataColumn[] columns, PolyStatement statement)
        {
            m_command   = cmd;
            m_statement = statement;
            // When the command supplies no column list, the statement's own column descriptions
            // are used; either way the field array is sized to match.
            m_columns  = columns==null ? statement.GetColumns() : columns;
            m_fields   = new object[m_columns.Length];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Current cursor depth (not supported).
        /// </summary>
        public override int Depth
        {
            get { return 0; }
        }

        /// <summary>
        /// Is the reader closed?
        /// </summary>
        public override bool IsClosed
        {
            // A null statement is the single marker of closed state; Close sets it and every other
            // check reads it.
            get { return m_statement==null; }
        }

        /// <summary>
        /// How many rows affected by last query.
        /// </summary>
        public override int RecordsAffected
        {
            get { return m_rows; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Close the data reader.
        /// </summary>
        public override void Close()
        {
            Diag.Trace.WriteLineIf(Switches.Methods.Enabled, "PolyDataReader.Close");
            // Close may be called more than once; only the first call releases the statement and
            // notifies the command.
            if (m_statement == null) {
                return;
            }
            // The affected-row count is captured before the statement is disposed, because
            // RecordsAffected must still answer after close.
            m_rows = m_statement.Data.Rows;
            m_statement.Dispose();
            m_statement = null;
            // The command is told last, once the statement is gone, so it sees this reader fully
            // closed.
            m_command.ReaderClose();
        }

        /// <summary>
        /// GetSchemaTable - build and return a D.NET DataTable
        /// containing the dcolumn descriptions, using data
        /// extracted from the Polyhedra interface.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetSchemaTable");
            }
            if (IsClosed) {
                throw new InvalidOperationException("Schema not available when DataReader is closed");
            }
            // Column names follow the standard schema table layout that ADO.NET consumers look up
            // by name.
            DataTable sc     = new DataTable("SchemaTable");
            DataColumn name  = sc.Columns.Add("ColumnName",   typeof(string));
            DataColumn ord   = sc.Columns.Add("ColumnOrdinal",typeof(int));
            DataColumn sz    = sc.Columns.Add("ColumnSize",   typeof(int));
            DataColumn prec  = sc.Columns.Add("NumericPrecision", typeof(short));
            DataColumn scale = sc.Columns.Add("NumericScale", typeof(short));
            DataColumn uniq  = sc.Columns.Add("IsUnique",     typeof(bool));
            DataColumn key   = sc.Columns.Add("IsKey",        typeof(bool));
            DataColumn base1 = sc.Columns.Add("BaseServerName",   typeof(string));
            DataColumn base2 = sc.Columns.Add("BaseCatalogName",  typeof(string));
            DataColumn base3 = sc.Columns.Add("BaseColumnName",   typeof(string));
            DataColumn base4 = sc.Columns.Add("BaseSchemaName",   typeof(string));
            DataColumn base5 = sc.Columns.Add("BaseTableName",    typeof(string));
            DataColumn dtype = sc.Columns.Add("DataType",     typeof(Type));
            DataColumn anull = sc.Columns.Add("AllowDBNull",  typeof(bool));
            DataColumn ptype = sc.Columns.Add("ProviderType", typeof(int));
            DataColumn alias = sc.Columns.Add("IsAliased",    typeof(bool));
            DataColumn expr  = sc.Columns.Add("IsExpression", typeof(bool));
            DataColumn ident = sc.Columns.Add("IsIdentity",   typeof(bool));
            DataColumn auto  = sc.Columns.Add("IsAutoIncrement", typeof(bool));
            DataColumn rowtm = sc.Columns.Add("IsRowVersion", typeof(bool));
            DataColumn hide  = sc.Columns.Add("IsHidden",     typeof(bool));
            DataColumn ilong = sc.Columns.Add("IsLong",       typeof(bool));
            DataColumn ronly = sc.Columns.Add("IsReadOnly",   typeof(bool));
			
            // build the schema table entries - one for each column

            for (int c=0; c<FieldCount; ++c) {
                // Only name, ordinal, size, provider type, data type, key, null and read-only
                // entries are filled; the other schema columns stay DBNull in every row.
                PolyDataColumn col =  m_columns[c];
                DataRow d     = sc.NewRow();
                d[name]  = col.ColumnName;
                d[ord]    = c;
                d[sz]     = col.MaxLength;
                d[ptype]  = col.PolyType;
                d[dtype]  = col.DataType;
                d[key]    = col.IsPrimary;
                d[anull]  = col.AllowDBNull;
                d[ronly]  = col.ReadOnly;
                sc.Rows.Add(d);
            }
            return sc;
        }

        /// <summary>
        /// Move on to the next answer in multi answer call.
        /// <br></br>
        /// This isn't really ADO.NET - manipulate the underlying statement.
        /// </summary>
        public override bool NextResult()
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.NextResult");
            }
            // Moves the underlying statement on to its next result set; the column list, field
            // array and name map are rebuilt to describe that result.
            if (!m_statement.Data.Next()) {
                return false;
            }
            m_columns = m_statement.GetColumns();
            m_fields  = new object[m_columns.Length];
            m_names   = null;
            return true;
        }

        /// <summary>
        /// Advance to next row.
        /// </summary>
        public override bool Read()
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.Read");
            }
            // Reading after Close throws rather than returning false, so a closed reader is never
            // mistaken for an exhausted one.
            if (m_statement == null) {
                throw new InvalidOperationException("Cannot Read after DataReader is closed");
            }
            // The statement replaces the whole field array for each row, so values fetched earlier
            // must be copied out before the next Read.
            return m_statement.Data.NextRow(m_columns.Length, out m_fields);
        }

        /// <summary>
        /// The number of columns in this row.
        /// </summary>
        public override int FieldCount
        {
            get { return m_columns.Length; }
        }

        /// <summary>
        /// Get value by column name.
        /// </summary>
        public override object this[string s]
        {
            get {
                int i = GetOrdinal(s);
                return GetValue(i);
            }
        }

        /// <summary>
        /// Get value by column index.
        /// </summary>
        public override object this[int n]
        {
            get { return GetValue(n); }
        }

        //
        // columm data accessors:
        //

        /// <summary>
        /// Extract data value as boolean.
        /// </summary>
        public override bool GetBoolean(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetBoolean " + col);
            }
            // Typed getters cast the stored object directly with no conversion, so a DBNull or
            // differently typed value throws InvalidCastException; check IsDBNull first.
            return (bool)m_fields[col];
        }

        /// <summary>
        /// Extract data value as byte.
        /// </summary>
        public override byte GetByte(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetByte " + col);
            }
            return (byte)m_fields[col];
        }

        /// <summary>
        ///  extract data value as bytes.
        /// </summary>
        public override long GetBytes(int col, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetBytes " + col);
            }
            byte[] fb = (byte[])m_fields[col];

            // A null buffer asks only for the total length, following the ADO.NET GetBytes
            // convention.
            if (buffer == null) {
                return fb.Length;
            }
            // The offset is truncated to int, so values beyond int range give undefined positions;
            // an offset at or past the end returns 0 bytes.
            if ((int)fieldOffset >= fb.Length) {
                return 0;
            }

            // The copy is clipped to what remains: a 10-byte field read from offset 6 with length
            // 8 copies 4 bytes and returns 4.
            if ((int)fieldOffset + length > fb.Length) {
                length = fb.Length - (int)fieldOffset;
            }
            Array.Copy(fb, (int)fieldOffset, buffer, bufferoffset, length);
            return length;
        }

        /// <summary>
        /// not supported.
        /// </summary>
        public override char GetChar(int col)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        public override long GetChars(int col, long fieldOffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Extract data value as string name for type.
        /// </summary>
        public override string GetDataTypeName(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetDataTypeName " + col);
            }
            return m_columns[col].DataType.FullName;
        }

        /// <summary>
        /// Extract data value as date.
        /// </summary>
        public override DateTime GetDateTime(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetDateTime " + col);
            }
            return (DateTime)m_fields[col];
        }

        /// <summary>
        /// Unsupported.
        /// </summary>
        public override decimal GetDecimal(int col)
        {
            throw new NotSupportedException("There are no decimal types in Polyhedra");
        }

        /// <summary>
        /// Get data value as double.
        /// </summary>
        public override double GetDouble(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetDouble " + col);
            }
            return (Double)m_fields[col];
        }

        /// <summary>
        /// Extract data value as .NET data type for the column.
        /// </summary>
        public override Type GetFieldType(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetFieldType " + col);
            }
            return m_columns[col].DataType;
        }

        /// <summary>
        /// Enumeration of this reader is not available.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Extract data value as float.
        /// </summary>
        public override float GetFloat(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetFloat " + col);
            }
            // Goes through GetDouble, so the stored value must be a boxed double; a boxed float
            // would fail the cast.
            return (float)GetDouble(col);
        }

        /// <summary>
        /// Unsupported.
        /// </summary>
        public override Guid GetGuid(int col)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Extract data value as 16 bit int.
        /// </summary>
        public override Int16 GetInt16(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetInt16 " + col);
            }
            return (Int16)m_fields[col];
        }

        /// <summary>
        /// Extract data value as 32 bit int.
        /// </summary>
        public override int GetInt32(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetInt32 " + col);
            }
            return (int)m_fields[col];
        }

        /// <summary>
        /// Extract data value as 64 bit int.
        /// </summary>
        public override Int64 GetInt64(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetInt64 " + col);
            }
            return (Int64)m_fields[col];
        }

        /// <summary>
        /// Get value as name for column.
        /// </summary>
        public override string GetName(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetName " + col);
            }
            return m_columns[col].ColumnName;
        }

        /// <summary>
        /// Get the index of a column from its name.
        /// </summary>
        public override int GetOrdinal(string name)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetOtdinal - "+name);
            }
            // The name map is built on first use and kept until the columns change with the
            // next result set.
            if (m_names == null) {
                m_names = new Dictionary<string,int>(StringComparer.OrdinalIgnoreCase);
                for (int c=0; c<m_columns.Length; ++c) {
                    // A duplicate column name keeps the last ordinal, because later entries
                    // overwrite earlier ones.
                    m_names[m_columns[c].ColumnName] = c;
                }
            }
            // The map already ignores case, so lowering the key changes nothing; an unknown name
            // throws KeyNotFoundException.
            return m_names[name.ToLower()];
        }

        /// <summary>
        /// Extract column data as string.
        /// </summary>
        public override string GetString(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetString " + col);
            }
            return (string)m_fields[col];
        }

        /// <summary>
        /// Extract data value as .NET object value.
        /// </summary>
        public override object GetValue(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetValue " + col);
            }
            return m_fields[col];
        }

        /// <summary>
        /// Extract all column data as array of objects.
        /// </summary>
        /// <param name="values">array to be filled in with data</param>
        /// <returns>number of columns extracted</returns>
        public override int GetValues(object[] values)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.GetValues");
            }
            int res = m_columns.Length;
            // Copies only as many values as both sides hold; a shorter array receives the leading
            // columns and the count copied is returned.
            if (res > values.Length) {
                res = values.Length;
            }
            for (int i=0; i<res; ++i) {
                values[i] = m_fields[i];
            }
            return res;
        }

        /// <summary>
        /// Are there any rows? Not supported.
        /// </summary>
        public override bool HasRows
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Determine whether given column contains a DbNull value.
        /// </summary>
        /// <param name="col">column number</param>
        /// <returns>true iff value is db null</returns>
        public override bool IsDBNull(int col)
        {
            if (Switches.Methods.Enabled) {
                Diag.Trace.WriteLine("PolyDataReader.IsDBNull " + col);
            }
            // Null is detected only by the DBNull sentinel; a plain null reference in the field
            // array reports false.
            return m_fields[col] == DBNull.Value;
        }
        #endregion
    }
}
