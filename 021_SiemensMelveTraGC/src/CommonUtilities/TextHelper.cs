/*
 * Static text helpers. They build a capitalized name from an underscore-separated one, return
 * runtime type names, format DateTime values with fixed separators, join bytes into a list, and
 * build numeric format strings for a given number of decimal places. GetFormatPlaceholder wraps
 * the result of GetFormatString, which serves 0 to 8 places from a table and builds longer formats
 * on demand.
 */
using System;
using System.Linq;
using System.Text;


namespace Siemens.MelveTra.GC.CommonUtilities
{
    public class TextHelper
    {
        /// <summary>
        /// Entry n has n decimal zeros, so the index equals the number of decimal places. "##0"
        /// always shows at least one integer digit and no group separators; for example, 1234.5
        /// with "##0.00" gives "1234.50".
        /// </summary>
        private static string[] _formatStrings = { "##0", "##0.0", "##0.00", "##0.000", "##0.0000", "##0.00000", "##0.000000", "##0.0000000", "##0.00000000" };


        /// <summary>
        /// converts a name read from database table to a class name
        /// f.ex. converts analyzer_alarm to "AnalyzerAlarm"
        /// </summary>
        /// <param name="unformattedName"></param>
        /// <returns></returns>
        public static string CreateObjectNameFromTableName(string unformattedName)
        {
            // Null input returns null and empty input returns an empty string. Underscores are
            // dropped, and only the character after one (or the first character) is upper-cased;
            // other letters keep their case, so "ANALYZER_alarm" gives "ANALYZERAlarm" and "__a_b"
            // gives "AB".
            string csName = "";
            if (unformattedName != null)
            {
                bool makeCapital = true;
                for (int iCount = 0; iCount < unformattedName.Length; iCount++)
                {
                    if (unformattedName[iCount].ToString() == "_")
                    {
                        makeCapital = true;
                    }
                    else if (makeCapital)
                    {
                        // ToUpper without arguments uses the current culture's casing rules.
                        csName += unformattedName[iCount].ToString().ToUpper();
                        makeCapital = false;
                    }
                    else
                    {
                        csName += unformattedName[iCount];
                    }
                }
            }
            else
                csName = null;
            return csName;
        }

        public static string GetNameOf(object obj)
        {
            // Uses the runtime type, not the declared one, so a derived object reports the derived
            // name. A null obj throws NullReferenceException.
            Type objectType = obj.GetType();
            return objectType.Name;
        }
        public static string GetNameOf(object obj, string sSuffix)
        {
            Type objectType = obj.GetType();
            return objectType.Name + "." + sSuffix;
        }

        private static int min(int a, int b)
        {
            if (a < b)
                return a;
            else
                return b;
        }

        public static string GetIsoDateTimeString(DateTime value)
        {
            // Every placeholder gets the same value, giving the same text as the
            // InclusiveMiliSeconds case. Because "-", " " and ":" sit outside the format items,
            // they stay literal and are not replaced by culture separators.
            return string.Format("{0:yyyy}-{1:MM}-{2:dd} {3:HH}:{4:mm}:{5:ss}.{6:fff}",
                value, value, value, value, value, value, value);
        }

        public static string GetIsoDateTimeString(DateTime value, IsoDateTimeFormatType type)
        {
            string returnString = null;
            switch (type)
            {
                case IsoDateTimeFormatType.InclusiveMiliSeconds:
                    returnString = string.Format("{0:yyyy}-{0:MM}-{0:dd} {0:HH}:{0:mm}:{0:ss}.{0:fff}", value);
                    break;
                case IsoDateTimeFormatType.InclusiveSeconds:
                    returnString = string.Format("{0:yyyy}-{0:MM}-{0:dd} {0:HH}:{0:mm}:{0:ss}", value);
                    break;
                case IsoDateTimeFormatType.InclusiveMinutes:
                    returnString = string.Format("{0:yyyy}-{0:MM}-{0:dd} {0:HH}:{0:mm}", value);
                    break;
                case IsoDateTimeFormatType.OnlyTime:
                    returnString = string.Format("{0:HH}:{0:mm}:{0:ss}", value);
                    break;
                // OnlyDate, and any value not named in the enum, land here and produce the date
                // only.
                default:
                    returnString = string.Format("{0:yyyy}-{0:MM}-{0:dd}", value);
                    break;
            }
            return returnString;
        }

        public static string GetIsoDateTimeString(DateTime? value, IsoDateTimeFormatType type)
        {
            if (value.HasValue)
            {
                var val = value.Value;
                return GetIsoDateTimeString(val, type);
            }
            else
            {
                // A null value gives an empty string, not null.
                return string.Empty;
            }
        }

        public static string JoinArrayToString(byte[] values)
        {
            // Each byte is written in decimal and separated by ";", so {1, 255} gives "1;255". An
            // empty array gives an empty string, and a null array makes Select throw
            // ArgumentNullException.
            return string.Join(";", values.Select(b => b.ToString()).ToArray<string>());
        }

        /// <summary>
        /// Given a number of decimal places the format string is returned. 
        /// The {0} format specifier is replaced by "placeholderId", which can be used
        /// to index arguments in a format string. see https://msdn.microsoft.com/en-us/library/txafckwd(v=vs.110).aspx?f=255&MSPPError=-2147217396
        /// E.g.: var formatString = "break: 0={0:##0.000},1={1}"
        /// </summary>
        /// <param name="numberOfDecimalPlaces"></param>
        /// <param name="placeholderId"></param>
        /// <returns></returns>
        public static string GetFormatPlaceholder(int numberOfDecimalPlaces, int placeholderId = 0)
        {
            // Example: 3 places with placeholderId 1 gives "##0.000", which is wrapped below into
            // "{1:##0.000}".
            var decimalFormatString = GetFormatString(numberOfDecimalPlaces);

            var sb = new StringBuilder(decimalFormatString.Length + 2 + 2 + 2);
            sb.Append("{");
            sb.AppendFormat("{0}", placeholderId);
            sb.Append(":");
            sb.Append(decimalFormatString);
            sb.Append("}");

            return sb.ToString();
        }

        /// <summary>
        /// Given a number of decimal places the format string is returned. 
        /// E.g. 3 places returns "##0.000"
        /// </summary>
        /// <param name="numberOfDecimalPlaces"></param>
        /// <returns></returns>
        public static string GetFormatString(int numberOfDecimalPlaces)
        {
            // Negative counts are clamped to the zero-decimal format "##0".
            if (numberOfDecimalPlaces < 0)
                return _formatStrings[0];

            if (numberOfDecimalPlaces >= 0 && numberOfDecimalPlaces <= 8)
                return _formatStrings[numberOfDecimalPlaces];

            // Counts above 8 are built by hand; for example, 10 gives "##0." followed by ten
            // zeros.
            var sb = new StringBuilder("##0.", 3 + numberOfDecimalPlaces);
            sb.Append('0', numberOfDecimalPlaces);

            return sb.ToString();
        }
    }
}
