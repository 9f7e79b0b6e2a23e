/*
 * Extension helpers for GZip-compressing a buffer, formatting strings and joining sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CU = Siemens.MelveTra.GC.CommonUtilities;
using System.Data.SqlClient;


namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public static class EX
    {
        public static byte[] Compressed(this Array buf)
        {
            if (buf != null)
                return CU.GZipHelper.GZipCompress(buf as byte[]);
            else
                return null;
        }

        /// <summary>
        /// Null arguments print as "&lt;null&gt;" instead of empty text.
        /// </summary>
        public static string format(this string fmt, params object[] args) { return String.Format(fmt, args.Select(x => x == null ? "<null>" : x).ToArray()); }
        public static string join<T>(this IEnumerable<T> v, string separator = ", ") { return string.Join(separator, v.Select(x => x.ToString()).ToArray()); }
    }
}
