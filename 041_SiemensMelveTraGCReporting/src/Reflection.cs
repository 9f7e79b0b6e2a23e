/*
 * Resolves a member-path expression against an object or a type, and turns text or a timestamp
 * into a usable file name. Eval walks the members produced by Member.Parse one at a time, feeding
 * each result into the next. A null result stops the walk and is returned. A thrown exception or a
 * Nil result is logged at debug level and also ends the walk. EvalType does the same walk on
 * types, and FileEx replaces characters that a file name cannot hold.
 */
using System;
using System.Collections.Generic;

using DomO = System.Collections.Generic.Dictionary<string, object>;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Reporting
{
    public static class Reflection
    {
        public static object Eval(this object obj, string expr)
        {
            object value = obj;  // for expr == "", returns itself
            foreach (Member m in Member.Parse(expr))
            {
                try
                {
                    // Each member works on the previous member's result, so the order of
                    // Member.Parse output is the order of access.
                    value = m.Eval(value);
                    // A null here is returned as is, with no log entry; only Nil results are
                    // traced.
                    if (value == null)
                        break;
                }
                catch (Exception exc)
                {
                    var _ = exc.Message;
                    // Any exception from a member is turned into a Nil value, so callers get Nil
                    // rather than an exception.
                    value = new Nil();
                }

                // Nil ends the walk, and the Nil is returned so callers can tell an unresolved
                // member from a real null.
                if (value is Nil)
                {
                    new CS3Trace(null).Debug(
                        Unresolved => string.Format("{0}({1}) on '{2}'", m.Name, m.Param, obj ?? "null")
                    );
                    break;
                }
            }
            return value;
        }

        public static Type EvalType(this Type t, string expr)
        {
            // Once a member yields null, the remaining members are skipped and null is returned.
            foreach (Member m in Member.Parse(expr))
                if (t != null)
                    t = m.EvalType(t);

            return t;
        }
    }

    public static class FileEx
    {
        public static string ToValidFileName(this string path)
        {
            string badchars = System.Text.RegularExpressions.Regex.Escape(
                new string(System.IO.Path.GetInvalidFileNameChars()));
            // Runs of invalid characters and spaces collapse to one underscore, so "a  b" becomes
            // "a_b".
            string re = string.Format("[{0} ]+", badchars);
            return System.Text.RegularExpressions.Regex.Replace(path, re, "_");
        }

        public static string ToValidFileName(this DateTime dt)
        {
            // The culture-dependent general date/time text is cleaned, so its separators and
            // spaces become underscores.
            return dt.ToString("G").ToValidFileName();
        }
    }
}
