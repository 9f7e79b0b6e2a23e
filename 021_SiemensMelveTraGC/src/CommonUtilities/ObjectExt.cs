/*
 * Builds a readable debug dump of an object. A collection becomes one line per element. Any other
 * object lists its public properties as Name=value, and byte arrays are shown only by their
 * length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Use this static class to add debug helpers
    /// </summary>
    public static class ObjectExt
    {
        /// <summary>
        /// In Watch Window you can write obj.ToString2() to see a properly formatted output
        /// </summary>
        public static string ToString2(this object obj, bool multiline = true) {
            if (obj is IEnumerable) {
                var list = new List<string>();
                // Each element is formatted with the default multiline layout, whatever multiline
                // value was passed in.
                foreach (var x in obj as IEnumerable) {
                    list.Add(ToString2(x));
                }

                return string.Join("\n", list.ToArray());
            }
            else {
                var list = obj.GetType().GetProperties()
                        .Select(
                            p => {
                                var value = p.GetValue(obj, null);
                                // A byte array prints as its length, so a 1024-byte Data property
                                // shows as Data=byte[1024].
                                if (p.PropertyType == typeof(byte[])) {
                                    var array = value as Array;
                                    if (array == null)
                                        return string.Format("{0}=<null>", p.Name);
                                    return string.Format("{0}=byte[{1}]", p.Name, array.Length);
                                }

                                return string.Format("{0}={1}", p.Name, value);
                            }).ToList();

                if (multiline) {
                    // The type name comes first, and each property follows on its own line,
                    // indented by two spaces.
                    list.Insert(0, obj.GetType().Name);
                    return string.Join("\n  ", list.ToArray());
                }
                else {
                    // The single-line form looks like <Point: X=1, Y=2>.
                    return string.Format("<{0}: {1}>", obj.GetType().Name, string.Join(", ", list.ToArray()));
                }
            }
        }
    }
}
