/*
 * Small string helpers: a test for a lower-case first letter, capitalization, and Fmt as a
 * shorthand for string.Format when building file names.
 */
namespace Siemens.MelveTra.GC.Reporting
{

    public static class StringEx
    {
        public static bool IsLower(this string self)
        {
            return self != null && self.Length > 0 && char.IsLower(self[0]);
        }

        public static string Capitalize(this string self)
        {
            // Null and empty strings are returned unchanged. "method" becomes "Method".
            if (string.IsNullOrEmpty(self))
                return self;
            return char.ToUpper(self[0]) + self.Substring(1);
        }

        public static string Fmt(this string self, params object[] args)
        {
            return string.Format(self, args);
        }
    }

}
