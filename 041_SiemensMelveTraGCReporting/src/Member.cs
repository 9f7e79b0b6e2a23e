/*
 * Represents one step of a report path, written as Name or Name(Param). Parse splits a string into
 * steps, and Eval resolves a step against an object. Eval tries, in order, a property, an instance
 * method, a GcModelExt method with exactly matching parameters, the key of a Group, and a generic
 * GcModelExt method built for the element type. It returns Nil when nothing matches. EvalType
 * follows a similar order on types alone, to predict what Eval will return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


using System.Reflection;
using System.Text.RegularExpressions;

namespace Siemens.MelveTra.GC.Reporting
{
    public class Member
    {
      public string Name { get; set; }
      public string Param { get; set; }

      public object Eval(object obj)
          {
          PropertyInfo pi;
          // Properties are only tried when there is no parameter, and the name match ignores case.
          if (Param == "")
              {
              // Find Property

              pi = obj.GetType().GetProperty(Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);

              if (pi != null)
                  return pi.GetValue(obj, null);
              }

          // A parameter is always passed as one string, so only methods taking a single string, or
          // none, can match.
          Type[] types = Param == "" ? new Type[] { } : new Type[] { typeof(string) };


          // Find Instance function

          MethodInfo mi = obj.GetType().GetMethod(Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase,
              null, types, null);

          if (mi != null)
              {
              if (Param == "")
                  return mi.Invoke(obj, null);
              else
                  return mi.Invoke(obj, new object[] { Param });
              }

              // Extenstion function

              types = Param == "" ? new Type[] { obj.GetType() } : new Type[] { obj.GetType(), typeof(string) };

              mi = typeof(GcModelExt).GetMethod(Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.IgnoreCase,
                  null, types, null);
          if (mi != null)
              {
              if (Param == "")
                  return mi.Invoke(obj, new object[] { obj });
              else
                  return mi.Invoke(obj, new object[] { obj, Param });
              }

          // If this is group
          var isg = obj.IsGroupElem();

          // instance
          if (isg == true)
              {
              mi = obj.GetType().GetMethod("Reflect", new Type[] { typeof(string) });
              return mi.Invoke(obj, new object[] { this.Name });
              }

          // Generic extension function
          mi = typeof(GcModelExt).GetMethod(Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.IgnoreCase);

          if ((mi != null) && mi.IsGenericMethodDefinition)
              {
              // Group<T> is not an IList, so its element type comes from its first generic
              // argument instead.
              Type pt = obj.GetType().ElementType();
              if (pt == null)
                  pt = obj.GetType().GetGenericArguments().FirstOrDefault();           

              if (pt != null)
                  {

                  var gmi = mi.MakeGenericMethod(new Type[] { pt });

                  // SortBy or GroupBy and other functions

                  // Group<Model.GcMethod>
                  if (this.Param.IsLower() && pt.GetProperty(this.Param) == null)
                      this.Param = this.Param.Capitalize();

                  return gmi.Invoke(null, new object[] { obj, Param });
                  }
              }

              if (mi != null)
                  return mi.Invoke(null, new object[] { obj, Param });

              return new Nil();
          }

        /// <summary>
        /// Unlike Eval, it has no Group step and takes the element type only from ElementType, so
        /// it returns null in those cases.
        /// </summary>
        public Type EvalType(Type t)
            {
            PropertyInfo pi;

            if (Param == "")
                {
                pi = t.GetProperty(Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);

                if (pi != null)
                    return pi.PropertyType;
                }

            Type[] types1 = Param == "" ? new Type[] { } : new Type[] { typeof(string) };

            MethodInfo mi1 = t.GetMethod(Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase,
                null, types1, null);

            if (mi1 != null)
                {
                return mi1.ReturnType;
                }

                 // Extenstion function

                Type[] types = Param == "" ? new Type[] { t } : new Type[] { t, typeof(string) };

                MethodInfo mi = typeof(GcModelExt).GetMethod(Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.IgnoreCase,
                    null, types, null);
                if (mi != null)
                    {
                    return mi.ReturnType;
                    }

            mi = typeof(GcModelExt).GetMethod(Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.IgnoreCase);

            if ((mi != null) && mi.IsGenericMethodDefinition)
                {
                Type pt = t.ElementType();
                if (pt != null)
                    {

                    var gmi = mi.MakeGenericMethod(new Type[] { pt });

                    // SortBy or GroupBy and other functions
                    return gmi.ReturnType;
                    }
                }

                return null;
            }

        // .Net 4.0
        public static IEnumerable<Member> Parse(string s) {
            foreach (Match match in regex.Matches(s)) {
                var name = match.Groups["Name"];
                var prms = match.Groups["Param"];
                yield return new Member {
                    Name = name.Value,
                    Param = prms.Value
                };
            }
        }

        // (?ix)   # i is Ignore Case , x is Ignore Whitespace.
        static Regex regex = new Regex(@"(?ix)
                    (?'Name' [\w_]+ )                   # Property Name
                    (?: \( (?'Param' [^)]* ) \) )?      # ( Params )
                  ");

    }


}
