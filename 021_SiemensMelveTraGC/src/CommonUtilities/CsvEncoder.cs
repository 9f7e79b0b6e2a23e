namespace Siemens.MelveTra.GC.CommonUtilities
{
    using System.Globalization;
    using System.Text;
    using System.Threading;
    using System;

    /// <summary>
    /// Class that receives an array of parameters and encodes them into a properly ';' separated
    /// string.  This was typically done using string concationation with "," in the past.  The
    /// separator character is actually determined by the os region settings.
    /// </summary>
    public class CsvEncoder
    {
        /// <summary>
        /// Set from the culture's list separator unless one of the Force methods replaces it.
        /// </summary>
        private string _separator;

        private CultureInfo _cultureInfo;

        /// <summary>
        /// Creates an instance of CsvEncoder which will use the current OS CultureInfo setting to determine
        /// field separator and any other details of converting the fields into a string.
        /// </summary>
        public CsvEncoder()
        {
            // Captured once at construction; later culture changes on the thread do not affect
            // this instance.
            _cultureInfo = Thread.CurrentThread.CurrentCulture;
            _separator = _cultureInfo.TextInfo.ListSeparator;
        }

        /// <summary>
        /// Creates an instance of CsvEncoder which will use the specified CultureInfo to determine
        /// any formatting options for conerting the fields into a string.
        /// </summary>
        /// <param name="cultureInfo">The culture info</param>
        /// <remarks>
        /// NOTE: Unless you're very careful, the expectation will be that the cultureInfo
        /// decides the separator character.  If you choose to use a cultureInfo which specifies
        /// a different sepatator from the CSV reader that potentially uses the file, it may
        /// be necessary to use the other methods of CsvEncoder sepcifically designed to override
        /// the separator character.  eg use ForceSeparatorToSemicolon()
        /// </remarks>
        public CsvEncoder(CultureInfo cultureInfo)
        {
            _cultureInfo = cultureInfo;
            _separator = _cultureInfo.TextInfo.ListSeparator;
        }

        /// <summary>
        /// Forces the speparator string to be a semicolon.
        /// This would be used when the decimal character is ',' or if the CSV reader doesn't
        /// understand ',' as the separator.
        /// </summary>
        public void ForceSeparatorToSemicolon()
        {
            _separator = ";";
        }

        /// <summary>
        /// Forces the speparator string to be a comma.
        /// This would be used to help standardize on ',' as the CSV separator character.
        /// </summary>
        public void ForceSeparatorToComma()
        {
            _separator = ",";
        }

        /// <summary>
        /// Encodes an array of parameters into a CSV compliant string
        /// </summary>
        /// <param name="fields">The parameters</param>
        /// <returns>The CSV string</returns>
        public string EncodeCsvLine(params object[] fields)
        {
            var sb = new StringBuilder();

            for (var i = 0; i < fields.Length; i++)
            {
                // Null becomes an empty unquoted field, so null and "" encode alike.
                var s = FieldToString(fields[i]);
                if (i > 0)
                    sb.Append(_separator);

                // A field is quoted only when it contains the separator, a quote or a line break;
                // e.g. a;b with separator ";" becomes "a;b".
                var mustQuote = (s.Contains(_separator) || s.Contains("\"") || s.Contains("\r") || s.Contains("\n"));
                if (mustQuote)
                    sb.Append("\"");

                // Quotes are doubled and CRLF is reduced to LF, so He said "hi" becomes "He said
                // ""hi""".
                sb.Append(s.Replace("\"", "\"\"").Replace("\r\n", "\n"));

                if (mustQuote)
                    sb.Append("\"");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Encodes an array of parameters into a TAB compliant string
        /// </summary>
        /// <param name="fields">The parameters</param>
        /// <returns>The TAB string (not really CSV)</returns>
        /// <remarks>
        /// This is a derived method of the CSV encoding except it forces a fixed SEPARATOR of &lt;TAB&gt;
        /// which is useful when moving excel data into a word processor.
        /// </remarks>
        public string EncodeTabLine(params object[] fields)
        {
            const string SEPARATOR = "\t";
            var sb = new StringBuilder();

            for (var i = 0; i < fields.Length; i++)
            {
                var s = FieldToString(fields[i]);
                if (i > 0)
                    sb.Append(SEPARATOR);

                // Same quoting rules as the CSV line, with the tab as the only separator checked.
                var mustQuote = (s.Contains(SEPARATOR) || s.Contains("\"") || s.Contains("\r") || s.Contains("\n"));
                if (mustQuote)
                    sb.Append("\"");

                sb.Append(s.Replace("\"", "\"\"").Replace("\r\n", "\n"));

                if (mustQuote)
                    sb.Append("\"");
            }

            return sb.ToString();
        }

        private string FieldToString(object input)
        {
            if (input == null)
                return "";

            // Dates bypass the culture so they come out in IsoConversion format regardless of
            // region settings.
            if (input is DateTime)
            {
                var str = IsoConversion.ToString((DateTime)input);
                return str;
            }

            // The "G" format with the chosen culture means decimals may carry a comma, which is
            // why a semicolon separator may be needed.
            return string.Format(_cultureInfo, "{0:G}", input);
        }
    }
}
