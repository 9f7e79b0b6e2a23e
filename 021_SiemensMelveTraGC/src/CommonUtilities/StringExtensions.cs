namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// These are some extensions to the string class
    /// </summary>
	public static class StringExtensions
	{
        /// <summary>
        /// Just takes a few chars from a string
        /// </summary>
        /// <param name="str">string from which to take some chars</param>
        /// <param name="nrOfChars">number of characters to take</param>
        /// <returns>The specified number of chars</returns>
		public static string TakeN(this string str, int nrOfChars)
        {
            if (str == null)
            {
                return null;
            }

            // A negative nrOfChars passes this test and makes Substring throw.
            if (str.Length <= nrOfChars)
            {
            	return str;
            }

			var trace = new CS3Trace();
			string res = str.Substring(0, nrOfChars);
			// Every truncation logs a warning with the full original string.
			trace.Warn2(Shortened => string.Format("{0} -> {1}", str, res));
			return res;
        }
	}
}
