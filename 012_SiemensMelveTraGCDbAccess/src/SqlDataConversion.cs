/*
 * Moves values between DataRow columns and SQL literal text. Each reader comes in up to three
 * forms. One returns a caller default for DBNull. One returns null for DBNull. An Original form
 * reads DataRowVersion.Original and returns a fixed sentinel for DBNull. The default and nullable
 * forms rethrow any failure as a new Exception built from msgRetrieveError, while the Original
 * forms let exceptions pass unchanged. The Convert methods turn values into literal strings, with
 * "null" for absent values. The file also declares the DbConnectionState enum that ConnectionDlg
 * reacts to.
 */
using System;
using System.Globalization;
using System.Data;
using System.Data.SqlTypes;
using System.Text;
#pragma warning disable 1591

namespace Siemens.MelveTra.GC.DbAccess
{
  public class SqlDataConversion
  {
    /// <summary>
    /// Emitted unquoted, so the literal reads as the SQL NULL keyword rather than as a string.
    /// </summary>
    private const string nullString = "null";
    /// <summary>
    /// {0} is the field name and {1} is the caught exception's message. Only the message text is
    /// carried into the new exception.
    /// </summary>
    private const string msgRetrieveError = "Retrieve data from field '{0}' failed ({1})";

    /// <summary>
    /// The cast unboxes, so the column must hold exactly an Int32. A long or short value throws
    /// InvalidCastException, which is rethrown with the field name.
    /// </summary>
    public static int GetInt32FromDbField(string fieldName,
                                          DataRow dr,
                                          int defaultValue)
    {
      int dbInt = defaultValue;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbInt = (int)dr[fieldName];
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbInt;
    }

    public static int? GetInt32FromDbField(string fieldName,
                                           DataRow dr)
    {
      int? dbInt = null;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbInt = (int?)dr[fieldName];
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbInt;
    }

    /// <summary>
    /// Reads the value as it was before edits made since the last AcceptChanges, and returns 0 for
    /// DBNull. A row with no original version, such as a newly added row, throws, and that
    /// exception passes through unchanged.
    /// </summary>
    public static int GetInt32FromOriginalDbField(string fieldname,
                                                  DataRow dr)
    {
      int result = 0;

      if (!dr.IsNull(dr.Table.Columns[fieldname], DataRowVersion.Original))
      {
        result = (int)dr[fieldname, DataRowVersion.Original];
      }

      return result;
    }

    public static bool GetBooleanFromDbField(string fieldName,
                                             DataRow dr,
                                             bool defaultValue)
    {
      bool dbBoolean = defaultValue;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbBoolean = (bool)dr[fieldName];
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbBoolean;
    }

    public static bool? GetBooleanFromDbField(string fieldName,
                                              DataRow dr)
    {
      bool? dbBoolean = null;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbBoolean = (bool?)dr[fieldName];
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbBoolean;
    }

    /// <summary>
    /// Returns false when the original value is DBNull. Other failures propagate as they are.
    /// </summary>
    public static bool GetBooleanFromOriginalDbField(string fieldname,
                                                     DataRow dr)
    {
      bool result = false;

      if (!dr.IsNull(dr.Table.Columns[fieldname], DataRowVersion.Original))
      {
        result = (bool)dr[fieldname, DataRowVersion.Original];
      }
      
      return result;
    }
    
    public static double GetDoubleFromDbField(string fieldName,
                                              DataRow dr,
                                              double defaultValue)
    {
      double dbDouble = defaultValue;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbDouble = (double)dr[fieldName];
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbDouble;
    }

    public static double? GetDoubleFromDbField(string fieldName,
                                               DataRow dr)
    {
      double? dbDouble = null;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbDouble = (double?)dr[fieldName];
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbDouble;
    }

    /// <summary>
    /// NaN is the result for DBNull, so it cannot be confused with a stored 0.
    /// </summary>
    public static double GetDoubleFromOriginalDbField(string fieldname,
                                                      DataRow dr)
    {
      double result = double.NaN;

      if (!dr.IsNull(dr.Table.Columns[fieldname], DataRowVersion.Original))
      {
        result = (double)dr[fieldname, DataRowVersion.Original];
      }
      
      return result;
    }

    /// <summary>
    /// The column must hold a double. The value is narrowed through RoundToFloat's text round trip,
    /// so 0.1 is stored as the float nearest 0.1.
    /// </summary>
    public static float GetSingleFromDbField(string fieldName,
                                             DataRow dr,
                                             float defaultValue)
    {
      float dbSingle = defaultValue;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          double dbDouble = (double)dr[fieldName];
          dbSingle = RoundToFloat(dbDouble);
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbSingle;
    }

    public static float? GetSingleFromDbField(string fieldName,
                                              DataRow dr)
    {
      float? dbSingle = null;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          double dbDouble = (double)dr[fieldName];
          dbSingle = RoundToFloat(dbDouble);
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbSingle;
    }

    public static float GetSingleFromOriginalDbField(string fieldname,
                                                     DataRow dr)
    {
      float result = float.NaN;

      if (!dr.IsNull(dr.Table.Columns[fieldname], DataRowVersion.Original))
      {
        double dbDouble = (double)dr[fieldname, DataRowVersion.Original];
        result = RoundToFloat(dbDouble);
      }

      return result;
    }

    /// <summary>
    /// Prints the double in invariant format and lets float.Parse round those decimal digits, so
    /// "0.1" becomes 0.1f. Any parse failure leaves NaN, whereas MathEx.RoundToFloat returns 0 in
    /// that case.
    /// </summary>
    static private float RoundToFloat(double valueObject)
    {
      float resultfloat = float.NaN;

      try
      {
        string sourceString = valueObject.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
        resultfloat = float.Parse(sourceString, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
      }
      catch (Exception)
      {
      }

      return resultfloat;
    }

    /// <summary>
    /// A direct cast, so a column that does not hold byte[] throws, and the caller receives the
    /// wrapped exception.
    /// </summary>
    public static byte[] GetByteArrayFromDbField(string fieldName,
                                                 DataRow dr,
                                                 byte[] defaultValue)
    {
      byte[] dbByteArray = defaultValue;
      
      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbByteArray = (byte[])dr[fieldName];
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }
      
      return dbByteArray;
    }

    /// <summary>
    /// Uses as, so a value that is not byte[] returns null instead of throwing.
    /// </summary>
    public static byte[] GetByteArrayFromDbField(string fieldName,
                                                 DataRow dr)
    {
      byte[] dbByteArray = null;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbByteArray = dr[fieldName] as byte[];
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbByteArray;
    }

    /// <summary>
    /// Any column type is accepted because the value's own ToString is used. Numbers and dates are
    /// therefore written in the current culture.
    /// </summary>
    public static string GetStringFromDbField(string fieldName,
                                              DataRow dr,
                                              string defaultValue)
    {
      string dbString = defaultValue;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbString = dr[fieldName].ToString();
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbString;
    }

    /// <summary>
    /// Returns an empty string for DBNull, so callers cannot tell DBNull from a stored empty
    /// string.
    /// </summary>
    public static string GetStringFromOriginalDbField(string fieldname,
                                                      DataRow dr)
    {
      string result = string.Empty;

      if (!dr.IsNull(dr.Table.Columns[fieldname], DataRowVersion.Original))
      {
        result = dr[fieldname, DataRowVersion.Original].ToString();
      }

      return result;
    }

    /// <summary>
    /// DateTime.MinValue and MaxValue are treated like DBNull and replaced by the default.
    /// </summary>
    public static DateTime GetDateTimeFromDbField(string fieldName,
                                                  DataRow dr,
                                                  DateTime defaultValue)
    {
      DateTime dbDateTime = defaultValue;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbDateTime = (DateTime)dr[fieldName];

          if (dbDateTime == DateTime.MinValue ||
              dbDateTime == DateTime.MaxValue)
          {
            dbDateTime = defaultValue;
          }
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbDateTime;
    }

    /// <summary>
    /// In the nullable form, MinValue and MaxValue become null.
    /// </summary>
    public static DateTime? GetDateTimeFromDbField(string fieldName,
                                                   DataRow dr)
    {
      DateTime? dbDateTime = null;

      try
      {
        if (!dr.IsNull(fieldName))
        {
          dbDateTime = (DateTime?)dr[fieldName];

          if (dbDateTime == DateTime.MinValue ||
              dbDateTime == DateTime.MaxValue)
          {
            dbDateTime = null;
          }
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format(msgRetrieveError, fieldName, ex.Message));
      }

      return dbDateTime;
    }

    /// <summary>
    /// MinValue is the sentinel for DBNull. Unlike GetDateTimeFromDbField, a stored MinValue or
    /// MaxValue is returned as it is.
    /// </summary>
    public static DateTime GetDateTimeFromOriginalDbField(string fieldname,
                                                          DataRow dr)
    {
      DateTime result = DateTime.MinValue;

      if (!dr.IsNull(dr.Table.Columns[fieldname], DataRowVersion.Original))
      {
        result = (DateTime)dr[fieldname, DataRowVersion.Original];
      }

      return result;
    }

    public static string ConvertInt32ToDbString(int value)
    {
      return value.ToString();
    }

    public static string ConvertInt32ToDbString(int? value)
    {
      if (value.HasValue)
      {
        return ConvertInt32ToDbString(value.Value);
      }
      else
      {
        return nullString;
      }
    }

    /// <summary>
    /// bool.ToString yields "True" or "False" as bare words, not quoted text.
    /// </summary>
    public static string ConvertBooleanToDbString(bool value)
    {
      return value.ToString();
    }

    public static string ConvertBooleanToDbString(bool? value)
    {
      if (value.HasValue)
      {
        return ConvertBooleanToDbString(value.Value);
      }
      else
      {
        return nullString;
      }
    }
    
    /// <summary>
    /// "G" with invariant formatting always uses a period as the decimal separator. For example,
    /// 1234.5 gives "1234.5" and 1e20 gives "1E+20".
    /// </summary>
    public static string ConvertDoubleToDbString(double value)
    {
      return value.ToString("G", NumberFormatInfo.InvariantInfo);
    }

    public static string ConvertDoubleToDbString(double? value)
    {
      if (value.HasValue)
      {
        return ConvertDoubleToDbString(value.Value);
      }
      else
      {
        return nullString;
      }
    }

    public static string ConvertSingleToDbString(float value)
    {
      return value.ToString("G", System.Globalization.NumberFormatInfo.InvariantInfo);
    }

    public static string ConvertSingleToDbString(float? value)
    {
      if (value.HasValue)
      {
        return ConvertSingleToDbString(value.Value);
      }
      else
      {
        return nullString;
      }
    }

    /// <summary>
    /// Wraps the value in single quotes and doubles any quote inside it, so it's becomes 'it''s'. A
    /// null string gives the unquoted null keyword.
    /// </summary>
    public static string ConvertStringToDbString(string value)
    {
      if (value != null)
      {
        return "'" + value.Replace("'", "''") + "'";
      }
      else
      {
        return nullString;
      }
    }

    public static string ConvertDateTimeToDbString(DateTime dateTime)
    {
      // Invariant culture fixes the English three-letter month abbreviation. The result is a
      // quoted two-digit day, month, four-digit year and 24-hour time with milliseconds, joined by
      // hyphens and a space. The same value fills all four placeholders because each one extracts
      // a different part. The Kind of the DateTime is ignored, and no time zone conversion is
      // done.
      string result = string.Format(CultureInfo.InvariantCulture, "'{0:dd}-{1:MMM}-{2:yyyy} {3:HH:mm:ss.fff}'", dateTime, dateTime, dateTime, dateTime);
      return result;
    }

    public static string ConvertDateTimeToDbString(DateTime? dateTime)
    {
      if (dateTime.HasValue)
      {
        return ConvertDateTimeToDbString(dateTime.Value);
      }
      else
      {
        return nullString;
      }
    }

    public static string ConvertByteArrayToDbString(byte[] value)
    {
      if (value != null)
      {
        // The capacity is two characters per byte plus three for X and the two quotes. For
        // example, {0x0A, 0xFF} gives X'0AFF', and an empty array gives X''.
        StringBuilder dbStringBuilder = new StringBuilder(3 + value.Length * 2);
        dbStringBuilder.Append("X'");
        for (int i = 0; i < value.Length; i++)
        {
          dbStringBuilder.Append(value[i].ToString("X2")); // Hexadecimal.
        }
        dbStringBuilder.Append("'");

        return dbStringBuilder.ToString();
      }
      else
      {
        return nullString;
      }
    }
  }

	/// <summary>
	/// Statuses carried in ConnectionStateChangedEventArgs.Status. Open is the first member, so
	/// default(DbConnectionState) is Open, which is why ConnectionDlg sets its field to Closed
	/// explicitly.
	/// </summary>
	public enum DbConnectionState
	{
    Open,
    Lost,
    Closed,
    TimeOut,
    Canceled,
    CancelPending,
    OldDbTimeOut,
    NewDbTimeOut,
    InvalidUserOrPassword,
    Connecting
	}
}
#pragma warning restore 1591
