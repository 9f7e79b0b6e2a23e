/*
 * String conversion helpers that format doubles and objects with a fallback text for null, and
 * parse strings into a requested type after unwrapping nullable types.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    public static class ConversionExtension
    {
        /// <summary>
        /// Narrows to float before formatting, so the text carries float precision rather than
        /// double precision.
        /// </summary>
        public static String ToStr(this double obj, String defstr="") { return ((float)obj).ToString(); }
        public static String ToStr(this double? obj, String defstr = "") { return (!obj.HasValue) ? defstr : ((float)obj.Value).ToString(); }
        public static String ToStr(this double obj, int numberOfDecimals) { return string.Format(TextHelper.GetFormatPlaceholder(numberOfDecimals), obj); }
        public static String ToStr(this double? obj, int numberOfDecimals, String defstr = "") { return (obj.HasValue) ? string.Format(TextHelper.GetFormatPlaceholder(numberOfDecimals), obj.Value) : defstr; }
        public static String ToStr(this object obj, String defstr="") { return ( obj == null ) ? defstr : obj.ToString(); }


        /// <summary>
        /// Any exception from the conversion yields defaultValue.
        /// </summary>
        public static T Convert<T>(this string val, T defaultValue = default(T))
        {
            Type typeFrom = typeof(T);
            // For T = double?, typeTo is double, because ChangeType cannot target Nullable
            // directly.
            Type typeTo = Nullable.GetUnderlyingType(typeFrom) ?? typeFrom;
            try
            {
                return (T)System.Convert.ChangeType(val, typeTo);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
        public static bool IsConvertable<T>(this string val) 
        {
            // Trim runs outside the try, so a null string throws rather than returning false.
            string trimmedVal = val.Trim();
            Type typeFrom = typeof(T);
            Type typeTo = Nullable.GetUnderlyingType(typeFrom) ?? typeFrom;
            try
            {
                // EmptyString is convertable only for nullable types
                if ((trimmedVal == "") || (trimmedVal == "-"))
                {
                    if (typeFrom != typeTo)
                        return true; // eg Nullable<double>
                }
                T x = (T)System.Convert.ChangeType(trimmedVal, typeTo);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
