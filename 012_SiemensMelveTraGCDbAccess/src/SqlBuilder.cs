namespace Siemens.MelveTra.GC.DbAccess
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Basis class to create sql commands.  Check if all required fields are added with IsValid and get the resulting sql by
    /// calling ToString.  Sql doesn't require a database connection.
    /// </summary>
    public abstract class SqlBuilder
    {
        #region Fields

        /// <summary>
        /// The command type.
        /// </summary>
        public enum SqlCommandType
        {
            /// <summary>
            /// Reflects a Insert command.
            /// </summary>
            Insert,
            /// <summary>
            /// Reflects a Update command.
            /// </summary>
            Update,
            /// <summary>
            /// Reflects a Select command.
            /// </summary>
            Select,
            /// <summary>
            /// Reflects a Delete command.
            /// </summary>
            Delete
        }

        // Command fields
        private string _tableName;      // Table name
        /// <summary>
        /// Selects which statement ToString emits; it is fixed by the constructor and never changes
        /// afterwards.
        /// </summary>
        private SqlCommandType _command;      // sql command type

        // Field fields
        /// <summary>
        /// Dictionary with E.g. [Id, 102]
        /// </summary>
        protected Dictionary<string, string> _keys = new Dictionary<string, string>();
        /// <summary>
        /// Dictionary with E.g. [State, 0][Time, 100]
        /// </summary>
        protected Dictionary<string, string> _fields = new Dictionary<string, string>();
        /// <summary>
        /// List of requested records in a select statement.
        /// </summary>
        protected List<string> _selectFields = new List<string>();
        /// <summary>
        /// Binary values added as fields are collected here and not written into the SQL text; the
        /// statement only holds a named placeholder for each, so the caller must attach these
        /// parameters to the command that runs it.
        /// </summary>
        private List<Brimetia.PolyProvider.PolyParameter> _parameters = new List<Brimetia.PolyProvider.PolyParameter>();


        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SqlBuilder class.  The SqlBuilder class supports Insert, Update, Select and Delete commands.
        /// </summary>
        /// <param name="tableName">The table name.</param>
        /// <param name="command">The wanted database command.</param>
        public SqlBuilder(string tableName, SqlCommandType command)
        {
            // A null or empty table name is accepted here and only rejected later, when ToString
            // checks IsValid.
            _tableName = tableName;
            _command = command;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Is sql command valid?
        /// </summary>
        public virtual bool IsValid
        {
            // Only the table name is checked at this level; each subclass adds the key and field
            // counts its statement needs.
            get { return _tableName != null && _tableName.Length > 0; }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Copies the sequence into a list so that the statement builders can index names and
        /// values by position.
        /// </summary>
        private List<string> ToStringList(IEnumerable<string> enumerable)
        {
            List<string> result = new List<string>();
            foreach (string key in enumerable)
                result.Add(key);
            return result;
        }
        /// <summary>
        /// Key names.
        /// </summary>
        protected virtual List<string> KeyNames
        {
            // Keys and KeyValues are enumerated from the same dictionary with no change in
            // between, so entry i of both lists belongs to the same pair; the builders below rely
            // on that pairing.
            get { return ToStringList(_keys.Keys); }
        }
        /// <summary>
        /// Key values.
        /// </summary>
        protected virtual List<string> KeyValues
        {
            get { return ToStringList(_keys.Values); }
        }
        /// <summary>
        /// Field names.
        /// </summary>
        protected virtual List<string> FieldNames
        {
            // Like the key lists, FieldNames and FieldValues line up by index because both come
            // from the same unchanged dictionary.
            get { return ToStringList(_fields.Keys); }
        }
        /// <summary>
        /// Field values.
        /// </summary>
        protected virtual List<string> FieldValues
        {
            get { return ToStringList(_fields.Values); }
        }
        /// <summary>
        /// Select fields.
        /// </summary>
        protected virtual List<string> SelectFields
        {
            get { return _selectFields; }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the same field name is added twice, so each
        /// name can be used once as a key and once as a field, but never twice in the same group.
        /// </summary>
        private void addValueArgument(string fieldname, string dbValue, bool isKey)
        {
            if (isKey) _keys.Add(fieldname, dbValue);
            else _fields.Add(fieldname, dbValue);
        }

        internal string TableName
        {
            get { return _tableName;}
        }

        /// <summary>
        /// The parameters for binary fields, in the order they were added; their names match the
        /// ":&lt;binary&gt;" placeholders written into the statement.
        /// </summary>
        internal List<Brimetia.PolyProvider.PolyParameter> InternalPolyParameter
        {
            get { return _parameters; }
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        protected void AddValueArgument(string fieldname, bool value, bool isKey)
        {
            // The value goes into the statement already converted to text, so the conversion
            // helper decides the quoting and format used.
            string dbValue = SqlDataConversion.ConvertBooleanToDbString(value);
            addValueArgument(fieldname, dbValue, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        protected void AddValueArgument(string fieldname, bool? value, bool isKey)
        {
            // A missing value is written as the bare SQL word null. As a key this gives "Field =
            // null", which is not the same as an IS NULL test.
            string dbValue = "null";
            if (value.HasValue)
                dbValue = SqlDataConversion.ConvertBooleanToDbString(value);
            addValueArgument(fieldname, dbValue, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        protected void AddValueArgument(string fieldname, byte[] value, bool IsKey)
        {
            string dbValue = SqlDataConversion.ConvertByteArrayToDbString(value);
            addValueArgument(fieldname, dbValue, IsKey);
        }

        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        protected void AddParameterArgument(string fieldname, byte[] value)
        {
            // The byte array travels as a typed binary parameter instead of being converted to
            // text like the other value types.
            Brimetia.PolyProvider.PolyParameter pol = new Brimetia.PolyProvider.PolyParameter(fieldname, Brimetia.Polyhedra.PolyDbType.Binary);
            pol.Value = value;
            _parameters.Add(pol);

            // The text stored as this field's value is the placeholder, not the data. For a field
            // named Blob the statement contains ":<binary>Blob", and the parameter named Blob
            // supplies the bytes.
            addValueArgument(fieldname, ":<binary>" + fieldname, false);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        protected void AddValueArgument(string fieldname, DateTime value, bool isKey)
        {
            string dbValue = SqlDataConversion.ConvertDateTimeToDbString(value);
            addValueArgument(fieldname, dbValue, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        protected void AddValueArgument(string fieldname, DateTime? value, bool isKey)
        {
            // Same null rule as the bool? overload: a missing date becomes the SQL word null.
            string dbValue = "null";
            if (value.HasValue)
                dbValue = SqlDataConversion.ConvertDateTimeToDbString(value);
            addValueArgument(fieldname, dbValue, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        protected void AddValueArgument(string fieldname, double value, bool isKey)
        {
            string dbValue = SqlDataConversion.ConvertDoubleToDbString(value);
            addValueArgument(fieldname, dbValue, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        protected void AddValueArgument(string fieldname, double? value, bool isKey)
        {
            // Same null rule as the other nullable overloads: a missing number becomes the SQL
            // word null.
            string dbValue = "null";
            if (value.HasValue)
                dbValue = SqlDataConversion.ConvertDoubleToDbString(value);
            addValueArgument(fieldname, dbValue, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        protected void AddValueArgument(string fieldname, int value, bool isKey)
        {
            string dbValue = SqlDataConversion.ConvertInt32ToDbString(value);
            addValueArgument(fieldname, dbValue, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        protected void AddValueArgument(string fieldname, int? value, bool isKey)
        {
            // Same null rule as the other nullable overloads: a missing integer becomes the SQL
            // word null.
            string dbValue = "null";
            if (value.HasValue)
                dbValue = SqlDataConversion.ConvertInt32ToDbString(value);
            addValueArgument(fieldname, dbValue, isKey);
        }

        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "string1234".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        protected void AddValueArgument(string fieldname, string value, bool isKey)
        {
            // Strings go through the conversion helper so that the helper controls how the value
            // is quoted in the statement.
            string dbValue = SqlDataConversion.ConvertStringToDbString(value);
            addValueArgument(fieldname, dbValue, isKey);
        }

        #endregion
        #region ToString and Helpers

        /// <summary>
        /// Complete sql string.
        /// </summary>
        /// <returns>Sql command string.</returns>
        public override string ToString()
        {
            // The statement is assembled first and checked against IsValid afterwards, so the
            // exception message can include the partial SQL that failed validation.
            StringBuilder sql = new StringBuilder();
            switch (_command)
            {
                // Example: keys [Id, 102] and fields [State, 0] give "INSERT INTO T (Id, State)
                // VALUES (102, 0)"; keys are written before fields.
                case SqlCommandType.Insert:
                    sql.Append("INSERT INTO ");
                    sql.Append(_tableName);
                    AddFieldnamesAndValues(sql);
                    break;
                // Example: field [State, 0] with key [Id, 102] gives "UPDATE T SET State = 0 WHERE
                // Id = 102"; only fields go into SET, and keys only form the WHERE clause.
                case SqlCommandType.Update:
                    sql.Append("UPDATE ");
                    sql.Append(_tableName);
                    AddFieldnamesWithValues(sql);
                    AddWhereClause(sql);
                    break;
                // Keys become the filter, and the select fields become the column list, or * when
                // none were added.
                case SqlCommandType.Select:
                    sql.Append("SELECT ");
                    AddFieldSelection(sql);
                    sql.Append(" FROM ");
                    sql.Append(_tableName);
                    AddWhereClause(sql);
                    break;
                // IsValid for delete requires at least one key, so a delete is never emitted
                // without a WHERE clause.
                case SqlCommandType.Delete:
                    sql.Append("DELETE FROM ");
                    sql.Append(_tableName);
                    AddWhereClause(sql);
                    break;
                // An unknown command type leaves only what was appended so far, and the statement
                // is still checked by IsValid.
                default:
                    break;
            }
            // Any statement that fails validation throws here instead of being returned, which is
            // why callers must check IsValid before calling ToString.
            if (!IsValid)
                throw new Exception("The resulting statemnet isn't valid. " + sql.ToString());
            return sql.ToString();
        }

        /// <summary>
        /// The select fields are written exactly as given, with no quoting or checking.
        /// </summary>
        private void AddFieldSelection(StringBuilder sql)
        {
            if (_selectFields.Count == 0)
            {
                sql.Append("*");
                return;
            }
            for (int i = 0; i < _selectFields.Count; i++)
            {
                AddSeperator(sql, i == 0);
                sql.Append(SelectFields[i]);
            }
        }
        /// <summary>
        /// With no keys, no WHERE clause is written, so an update or select affects every row. Only
        /// the update and delete validity checks prevent this.
        /// </summary>
        private void AddWhereClause(StringBuilder sql)
        {
            if (_keys.Count > 0)
            {
                sql.Append(" WHERE ");
                // Conditions are joined with AND. Example: keys Id=1 and Kind='a' give " WHERE Id
                // = 1 AND Kind = 'a'".
                for (int i = 0; i < _keys.Count; i++)
                {
                    AddAnd(sql, i == 0);
                    sql.Append(KeyNames[i] + " = " + KeyValues[i]);
                }
            }
        }
        /// <summary>
        /// Nothing is written when there are no fields, even if keys exist; insert validity
        /// requires at least one field.
        /// </summary>
        private void AddFieldnamesAndValues(StringBuilder sql)
        {
            if (_fields.Count > 0)
            {
                sql.Append(" (");
                for (int i = 0; i < _keys.Count; i++)
                {
                    AddSeperator(sql, i == 0);
                    sql.Append(KeyNames[i]);
                }
                for (int i = 0; i < _fields.Count; i++)
                {
                    // The first field gets no leading comma only when no key came before it; this
                    // keeps the two lists as one comma-separated list.
                    AddSeperator(sql, _keys.Count == 0 && i == 0);
                    sql.Append(FieldNames[i]);
                }
                sql.Append(") VALUES (");
                // Values must follow the same key-then-field order as the column names above, so
                // that each value lines up with its column.
                for (int i = 0; i < _keys.Count; i++)
                {
                    AddSeperator(sql, i == 0);
                    sql.Append(KeyValues[i]);
                }
                for (int i = 0; i < _fields.Count; i++)
                {
                    AddSeperator(sql, _keys.Count == 0 && i == 0);
                    sql.Append(FieldValues[i]);
                }
                sql.Append(")");
            }
        }
        /// <summary>
        /// Keys are left out of SET on purpose; they only select the rows to change.
        /// </summary>
        private void AddFieldnamesWithValues(StringBuilder sql)
        {
            if (_fields.Count > 0)
            {
                sql.Append(" SET ");
                for (int i = 0; i < _fields.Count; i++)
                {
                    AddSeperator(sql, i == 0);
                    sql.Append(FieldNames[i]);
                    sql.Append(" = ");
                    sql.Append(FieldValues[i]);
                }
            }
        }
        /// <summary>
        /// Writes a comma before every item except the first.
        /// </summary>
        private static void AddSeperator(StringBuilder sql, bool first)
        {
            if (!first)
                sql.Append(", ");
        }
        private static void AddAnd(StringBuilder sql, bool first)
        {
            if (!first)
                sql.Append(" AND ");
        }
        #endregion
    }

    /// <summary>
    /// Create a valid Sql Insert command.
    /// </summary>
    public class SqlInsertBuilder : SqlBuilder
    {
        #region Constructor

        /// <summary>
        /// Create a valid Sql Insert command.
        /// </summary>
        /// <param name="tableName">Tablename, e.g.  "TableXyz".</param>
        public SqlInsertBuilder(string tableName)
            : base(tableName, SqlCommandType.Insert)
        {
        }

        #endregion
        #region public Functions

        /// <summary>
        /// An insert needs a table and at least one field; keys alone produce no column list.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return base.IsValid && _fields.Count > 0;
            }
        }
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        public void AddValueField(string fieldname, bool value)
        {
            AddValueArgument(fieldname, value, false);
        }
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        public void AddValueField(string fieldname, bool? value)
        {
            AddValueArgument(fieldname, value, false);
        } 
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        public void AddValueField(string fieldname, byte[] value)
        {
            // Binary data for an insert always goes through a parameter and never into the SQL
            // text.
            AddParameterArgument(fieldname, value);
        }
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        public void AddValueField(string fieldname, DateTime value)
        {
            AddValueArgument(fieldname, value, false);
        }
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        public void AddValueField(string fieldname, DateTime? value)
        {
            AddValueArgument(fieldname, value, false);
        }
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        public void AddValueField(string fieldname, double value)
        {
            AddValueArgument(fieldname, value, false);  
        }
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        public void AddValueField(string fieldname, double? value)
        {
            AddValueArgument(fieldname, value, false);
        }
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        public void AddValueField(string fieldname, short value)
        {
            // A short widens to int and uses the int overload.
            AddValueArgument(fieldname, value, false);  
        }
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        public void AddValueField(string fieldname, int value)
        {
            AddValueArgument(fieldname, value, false);
        }
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        public void AddValueField(string fieldname, int? value)
        {
            AddValueArgument(fieldname, value, false);
        }
        /// <summary>
        /// Add field value.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "string1234".</param>
        public void AddValueField(string fieldname, string value)
        {
            AddValueArgument(fieldname, value, false);
        }

        #endregion
    }

    /// <summary>
    /// Create a valid Sql Update command.
    /// </summary>
    public class SqlUpdateBuilder : SqlBuilder
    {
        #region Constructor

        /// <summary>
        /// Create a valid Sql Update command.
        /// </summary>
        /// <param name="tableName">Tablename, e.g.  "TableXyz".</param>
        public SqlUpdateBuilder(string tableName)
            : base(tableName, SqlCommandType.Update)
        {
        }

        #endregion
        #region public Functions

        /// <summary>
        /// An update needs at least one field to set and one key to limit the rows, so a statement
        /// that would change every row is rejected.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return base.IsValid && _fields.Count > 0 && _keys.Count > 0;
            }
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, bool value, bool isKey = false)
        {
            AddValueArgument(fieldname, value, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, bool? value, bool isKey = false)
        {
            AddValueArgument(fieldname, value, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, byte[] value, bool isKey = false)
        {
            // A binary key goes into the statement as converted text, but a binary field becomes a
            // parameter with a placeholder.
            if (isKey)
                AddValueArgument(fieldname, value, isKey);
            else
                AddParameterArgument(fieldname, value);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, DateTime value, bool isKey = false)
        {
            AddValueArgument(fieldname, value, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, DateTime? value, bool isKey = false)
        {
            AddValueArgument(fieldname, value, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, double value, bool isKey = false)
        {
            AddValueArgument(fieldname, value, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, double? value, bool isKey = false)
        {
            AddValueArgument(fieldname, value, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, short value, bool isKey = false)
        {
            AddValueArgument(fieldname, value, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, int value, bool isKey = false)
        {
            AddValueArgument(fieldname, value, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, int? value, bool isKey = false)
        {
            AddValueArgument(fieldname, value, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "string1234".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, string value, bool isKey = false)
        {
            AddValueArgument(fieldname, value, isKey);
        }
        /// <summary>
        /// Add field and value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        /// <param name="isKey">Must be true for keys and key values.</param>
        public void AddValueField(string fieldname, uint value, bool isKey = false)
        {
            // A uint is passed as double because it can exceed int.MaxValue. For example,
            // 4294967295 would overflow int but fits exactly in a double.
            AddValueArgument(fieldname, (double)value, isKey);  
        }

        #endregion
    }
    /// <summary>
    /// Create a valid Sql Select command.
    /// </summary>
    public class SqlSelectBuilder : SqlBuilder
    {
        #region Constructor

        /// <summary>
        /// Create a valid Sql Select command.
        /// </summary>
        /// <param name="tableName">Tablename, e.g. "TableXyz".</param>
        public SqlSelectBuilder(string tableName)
            : base(tableName, SqlCommandType.Select)
        {
        }

        #endregion
        #region public Functions

        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        public void AddValueArgument(string fieldname, bool value)
        {
            // Every value argument of a select becomes a key, which means a WHERE condition.
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        public void AddValueArgument(string fieldname, bool? value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        public void AddValueArgument(string fieldname, byte[] value)
        {
            // A binary key is converted to text instead of being sent as a parameter.
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        public void AddValueArgument(string fieldname, DateTime value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value.</param>
        public void AddValueArgument(string fieldname, DateTime? value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        public void AddValueArgument(string fieldname, double value)
        {
            AddValueArgument(fieldname, value, true);  
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6.6".</param>
        public void AddValueArgument(string fieldname, double? value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        public void AddValueArgument(string fieldname, short value)
        {
            AddValueArgument(fieldname, value, true);  
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        public void AddValueArgument(string fieldname, int value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        public void AddValueArgument(string fieldname, int? value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "string1234".</param>
        public void AddValueArgument(string fieldname, string value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add value argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Pressure".</param>
        /// <param name="value">The field value, e.g.  "6".</param>
        public void AddValueArgument(string fieldname, uint value)
        {
            // A uint is widened to double so that values above int.MaxValue stay exact.
            AddValueArgument(fieldname, (double)value, true);  
        }
        /// <summary>
        /// Add item to result list.
        /// </summary>
        /// <param name="fieldname">Item to add to the returned field list.</param>
        public void AddSelectField(string fieldname)
        {
            // Duplicate field names are allowed here and are written as given.
            _selectFields.Add(fieldname);
        }
        
        #endregion
    }
    /// <summary>
    /// Create a valid Sql Delete command.
    /// </summary>
    public class SqlDeleteBuilder : SqlBuilder
    {
        #region Constructor

        /// <summary>
        /// Create a valid Sql Delete command.
        /// </summary>
        /// <param name="tableName">Tablename, e.g.  "TableXyz".</param>
        public SqlDeleteBuilder(string tableName)
            : base(tableName, SqlCommandType.Delete)
        {
        }

        #endregion
        #region public Functions

        /// <summary>
        /// A delete needs at least one key, so a statement that would delete every row is rejected.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return base.IsValid && _keys.Count > 0;
            }
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        
        public void AddValueArgument(string fieldname, bool value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, bool? value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, byte[] value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, DateTime value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, DateTime? value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, double value)
        {
            AddValueArgument(fieldname, value, true);  
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, double? value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, short value)
        {
            AddValueArgument(fieldname, value, true);  
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, int value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, int? value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, string value)
        {
            AddValueArgument(fieldname, value, true);
        }
        /// <summary>
        /// Add field and value key argument.
        /// </summary>
        /// <param name="fieldname">The field name, e.g. "Id".</param>
        /// <param name="value">The field value, e.g.  "100".</param>
        public void AddValueArgument(string fieldname, uint value)
        {
            // A uint is widened to double so that values above int.MaxValue stay exact.
            AddValueArgument(fieldname, (double)value, true);  
        }

        #endregion
    }
}
