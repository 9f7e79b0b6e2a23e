/*
 * Two string helpers: format runs String.Format with each null argument printed as "<null>", and
 * join concatenates each element's ToString with a separator that defaults to ", ".
 */
using System;
using System.Collections.Generic;

using System.Linq;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public static class Ex
    {
        public static string format(this string fmt, params object[] args) { return String.Format(fmt, args.Select(x => x == null ? "<null>" : x).ToArray()); }
        public static string join<T>(this IEnumerable<T> v, string separator = ", ") { return string.Join(separator, v.Select(x => x.ToString()).ToArray()); }
    }
}
