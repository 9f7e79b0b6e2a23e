using System;
using System.Text;


namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Formats a timestamp as "yyyy-MM-dd HH:mm:ss", using only fixed digits and no
    /// culture-specific names.
    /// </summary>
    public class IsoConversion
    {
        /// <summary>
        /// Wandelt ein Wert vom Typs DateTime in in einen String um
        /// </summary>
        /// <param name="value">
        /// Datum, das in einen String umgewandelt werden soll.
        /// </param>
        /// <returns>
        /// Datum, das als String umgewandelt wurde.
        /// </returns>
        public static string ToString(DateTime value)
        {
            StringBuilder builder = new StringBuilder();
            // D2 is a minimum width, so four-digit years are kept in full. For example, 2:05:09 on
            // 3 March of year 2024 gives "2024-03-03 02:05:09".
            builder.Append(String.Format("{0:D2}", value.Year));
            builder.Append("-");
            builder.Append(String.Format("{0:D2}", value.Month));
            builder.Append("-");
            builder.Append(String.Format("{0:D2}", value.Day));
            builder.Append(" ");
            builder.Append(String.Format("{0:D2}", value.Hour));
            builder.Append(":");
            builder.Append(String.Format("{0:D2}", value.Minute));
            builder.Append(":");
            // Fractions of a second are dropped, and the DateTime Kind is not written out.
            builder.Append(String.Format("{0:D2}", value.Second));

            string result = builder.ToString();

            return result;
        }
    }
}
