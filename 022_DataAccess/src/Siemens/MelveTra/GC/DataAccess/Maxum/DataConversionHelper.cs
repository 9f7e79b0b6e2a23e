/*
 * Converts DataRow fields into typed values, mapping database nulls to a caller's default or to
 * null. The overloads that take a default check IsNull first and keep the default for DBNull. The
 * nullable overloads mostly let DataRow.Field with a nullable type turn DBNull into null. In most
 * readers any failure, such as a missing column or a stored type that does not match, is rethrown
 * as DbAccessErrorGetField with the field name and the cause's message. The float readers instead
 * throw a plain Exception, and the readers of the Original version do no wrapping at all. Floats
 * go through a string round trip, and DateTime.MinValue or MaxValue count as null.
 */
using System;
using System.Globalization;
using System.Data;


namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DataConversionHelper
    {
        /// <summary>
        /// {0} is the field name, {1} the message of the caught exception; only that text is
        /// carried over, the original exception is not attached.
        /// </summary>
        protected static String msgRetrieveError = "Retrieve data from field '{0}' failed ({1})";

        #region Public methods

        #region Public static methods

        #region int

        /// <summary>
        /// Field&lt;Int32&gt; unboxes, so the column must actually store Int32: an Int64 column
        /// throws InvalidCastException, which ends up as DbAccessErrorGetField.
        /// </summary>
        public static Int32 GetInt32FromDbField(String sfieldName, DataRow dr, Int32 defaultValue)
        {
            Int32 value = defaultValue;

            try
            {
                // The IsNull check is required because Field with a non-nullable type throws on
                // DBNull rather than returning a default.
                if (!(dr.IsNull(sfieldName)))
                {
                    value = dr.Field<Int32>(sfieldName);
                }
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        /// <summary>
        /// No IsNull check is needed here: Field&lt;Int32?&gt; returns null for DBNull.
        /// </summary>
        public static Int32? GetInt32FromDbField(String sfieldName, DataRow dr)
        {
            Int32? value = null;

            try
            {
                value = dr.Field<Int32?>(sfieldName);
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        /// <summary>
        /// Works only when the column stores UInt32; a signed Int32 column fails the unboxing and
        /// is reported as a retrieve error.
        /// </summary>
        public static UInt32 GetUInt32FromDbField(String sfieldName, DataRow dr, UInt32 defaultValue)
        {
            UInt32 value = defaultValue;

            try
            {
                if (!(dr.IsNull(sfieldName)))
                {
                    value = dr.Field<UInt32>(sfieldName);
                }
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        #endregion int

        #region bool

        /// <summary>
        /// Same pattern as the Int32 reader: the default is kept for DBNull and the column must
        /// store Boolean.
        /// </summary>
        public static Boolean GetBooleanFromDbField(String sfieldName, DataRow dr, Boolean defaultValue)
        {
            Boolean value = defaultValue;

            try
            {
                if (!(dr.IsNull(sfieldName)))
                {
                    value = dr.Field<Boolean>(sfieldName);
                }
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        /// <summary>
        /// Field&lt;Boolean?&gt; yields null for DBNull, so no IsNull check is required.
        /// </summary>
        public static Boolean? GetBooleanFromDbField(String sfieldName, DataRow dr)
        {
            Boolean? value = null;

            try
            {
                value = dr.Field<Boolean?>(sfieldName);
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        #endregion bool

        #region double

        /// <summary>
        /// The column must store Double; a Single or Decimal column fails the unboxing cast.
        /// </summary>
        public static Double GetDoubleFromDbField(String sfieldName, DataRow dr, Double defaultValue)
        {
            Double value = defaultValue;

            try
            {
                if (!(dr.IsNull(sfieldName)))
                {
                    value = dr.Field<Double>(sfieldName);
                }
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        public static Double? GetDoubleFromDbField(String sfieldName, DataRow dr)
        {
            Double? value = null;

            try
            {
                value = dr.Field<Double?>(sfieldName);
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        #endregion double

        #region float

        /// <summary>
        /// Reads the value by unboxing to double, so the column must store Double; a Single column
        /// throws. The error is wrapped in a plain Exception, not DbAccessErrorGetField.
        /// </summary>
        public static float GetSingleFromDbField(string fieldName, DataRow dr, float defaultValue)
        {
            float value = defaultValue;
            try
            {
                if (!(dr.IsNull(fieldName)))
                {
                    double dvalue = (double)dr[fieldName];
                    // Narrows to float through the decimal text, so the result matches the printed
                    // digits, not a plain cast.
                    value = RoundToFloat(dvalue);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(String.Format(msgRetrieveError, fieldName, exc.Message));
            }
            return value;
        }

        /// <summary>
        /// An explicit IsNull check is needed because unboxing DBNull to double would throw.
        /// </summary>
        public static float? GetSingleFromDbField(string fieldName, DataRow dr)
        {
            float? value = null;
            try
            {
                if (!(dr.IsNull(fieldName)))
                {
                    double dvalue = (double)dr[fieldName];
                    value = RoundToFloat(dvalue);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(String.Format(msgRetrieveError, fieldName, exc.Message));
            }
            return value;
        }

        /// <summary>
        /// Reads the row's Original version, the value before uncommitted changes. It returns NaN
        /// when that value is null, and exceptions propagate unwrapped.
        /// </summary>
        public static float GetSingleFromOriginalDbField(string fieldname, DataRow dr)
        {
            float value = Single.NaN;
            if (!dr.IsNull(dr.Table.Columns[fieldname], DataRowVersion.Original))
            {
                double dvalue = (double)dr[fieldname, DataRowVersion.Original];
                value = RoundToFloat(dvalue);
            }
            return value;
        }

        /// <summary>
        /// Prints the double with the invariant culture and parses the text back as Single, so both
        /// steps use "." as the decimal separator whatever the current culture. For example, 0.1
        /// becomes "0.1" and then 0.1f. Any exception is swallowed and leaves NaN.
        /// </summary>
        private static float RoundToFloat(Double valueObject)
        {
            float value = Single.NaN;

            try
            {
                // Dump to string using the invariant culture
                string dblString = valueObject.ToString(NumberFormatInfo.InvariantInfo);
                // And recreate as float
                value = Single.Parse(dblString, NumberStyles.Float, NumberFormatInfo.InvariantInfo);
            }
            catch (Exception)
            {
            }
            return value;
        }

        #endregion float

        #region byte

        /// <summary>
        /// Unboxes to int, so the column must store Int32. Convert.ToByte then throws
        /// OverflowException outside 0 to 255, so 300 becomes a retrieve error rather than
        /// wrapping.
        /// </summary>
        public static Byte GetByteFromDbField(String sfieldName, DataRow dr, Byte defaultValue)
        {
            Byte value = defaultValue;

            try
            {
                if (!(dr.IsNull(sfieldName)))
                {
                    int tmpValue = (int)dr[sfieldName];
                    value = Convert.ToByte(tmpValue);
                }
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        /// <summary>
        /// The cast throws InvalidCastException for any non-byte-array value, and that exception is
        /// wrapped.
        /// </summary>
        public static Byte[] GetByteFromDbField(String sfieldName, DataRow dr, Byte[] defaultValue)
        {
            Byte[] value = defaultValue;

            try
            {
                if (!(dr.IsNull(sfieldName)))
                {
                    value = (Byte[])dr[sfieldName];
                }
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        /// <summary>
        /// Unlike the overload above, "as" returns null for a value that is not a byte array
        /// instead of throwing; DBNull also gives null.
        /// </summary>
        public static Byte[] GetByteArrayFromDbField(String sfieldName, System.Data.DataRow dr)
        {
            Byte[] value = null;

            try
            {
                if (!(dr.IsNull(sfieldName)))
                {
                    value = dr[sfieldName] as Byte[];
                }
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        #endregion byte

        #region String

        /// <summary>
        /// Field&lt;String&gt; fails for a column of another type, such as an integer, instead of
        /// converting it.
        /// </summary>
        public static String GetStringFromDbField(String sfieldName, DataRow dr, String defaultValue)
        {
            String value = defaultValue;

            try
            {
                if (!(dr.IsNull(sfieldName)))
                {
                    value = dr.Field<String>(sfieldName);
                }
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        #endregion String

        #region DateTime

        /// <summary>
        /// A stored DateTime.MinValue or MaxValue is treated like DBNull, so a field holding
        /// MinValue returns defaultValue.
        /// </summary>
        public static DateTime GetDateTimeFromDbField(String sfieldName, DataRow dr, DateTime defaultValue)
        {
            DateTime value = defaultValue;

            try
            {
                if (!(dr.IsNull(sfieldName)))
                {
                    value = (DateTime)dr[sfieldName];
                    //MinValue and MaxValue are reserved, NULL-value replacements from SysDB!
                    if (value == DateTime.MinValue || value == DateTime.MaxValue)
                    {
                        value = defaultValue;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        /// <summary>
        /// Returns null for DBNull and for the reserved MinValue and MaxValue.
        /// </summary>
        public static DateTime? GetDateTimeFromDbField(String sfieldName, DataRow dr)
        {
            DateTime? value = null;
            try
            {
                if (!(dr.IsNull(sfieldName)))
                {
                    value = (DateTime)dr[sfieldName];
                    //MinValue and MaxValue are reserved, NULL-value replacements from SysDB!
                    if (value.Value == DateTime.MinValue || value.Value == DateTime.MaxValue)
                    {
                        value = null;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new DbAccessErrorGetField(String.Format(msgRetrieveError, sfieldName, exc.Message));
            }

            return value;
        }

        #endregion DateTime

        #region Original(s)

        /// <summary>
        /// Returns 0 when the original value is null; exceptions propagate unwrapped.
        /// </summary>
        public static Int32 GetInt32FromOriginalDbField(String fieldname, DataRow dr)
        {
            Int32 value = 0;
            if (!dr.IsNull(dr.Table.Columns[fieldname], DataRowVersion.Original))
            {
                value = dr.Field<Int32>(fieldname, DataRowVersion.Original);
            }
            return value;
        }

        /// <summary>
        /// Returns DateTime.MinValue when the original value is null, and unlike
        /// GetDateTimeFromDbField it does not treat MinValue or MaxValue specially.
        /// </summary>
        public static DateTime GetDateTimeFromOriginalDbField(String fieldname, DataRow dr)
        {
            DateTime value = DateTime.MinValue;
            if (!dr.IsNull(dr.Table.Columns[fieldname], DataRowVersion.Original))
            {
                value = dr.Field<DateTime>(fieldname, DataRowVersion.Original);
            }
            return value;
        }

        /// <summary>
        /// Returns String.Empty, not null, when the original value is null.
        /// </summary>
        public static string GetStringFromOriginalDbField(String fieldname, DataRow dr)
        {
            string value = String.Empty;
            if (!dr.IsNull(dr.Table.Columns[fieldname], DataRowVersion.Original))
            {
                value = dr.Field<string>(fieldname, DataRowVersion.Original);
            }
            return value;
        }

        #endregion Original(s)

        #endregion Public static methods
        #endregion Public methods
    }
}
