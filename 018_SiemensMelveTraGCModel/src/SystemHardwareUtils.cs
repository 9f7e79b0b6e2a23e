/*
 * Provides helpers for hardware elements. An extension zero-pads digit runs in hardware ids, and
 * null-tolerant helpers add, test, remove and clear ids in integer lists. Two formatters look each
 * id up on an analyzer and join the applications into comma-separated names or ids. With a null
 * list the list helpers do nothing or return false, so callers need no null check. The formatters
 * return "UNABLE" for a null analyzer and an empty string for a null or empty list.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using System.Text;
using System.Text.RegularExpressions;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    public static class SystemHardwareUtils
    {
        /// <summary>
        /// Matches each run of one or more digits; it is built once and shared by every Norm call.
        /// </summary>
        private static Regex re = new Regex(@"\d+");
        public static string Norm(this string hwid)
        {
            // Left-pads each digit run to three characters, so "TC5" becomes "TC005" and "A12B3"
            // becomes "A012B003". PadLeft never truncates, so "1234" stays as it is, and a null
            // hwid makes Regex.Replace throw.
            return re.Replace(hwid, (m) => { return m.Value.PadLeft(3, '0'); });
        }

        /// <summary>
        /// Adds Id only when it is absent, which keeps the list free of duplicates.
        /// </summary>
        public static void AddIdToList(List<int> list, int Id)
        {
            if (list != null && !list.Contains(Id))
            {
                list.Add(Id);
            }
        }

        internal static bool IsInList(List<int> list, int Id)
        {
            if (list != null && list.Contains(Id))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reports whether the id was actually added: true only for a non-null list that lacked it.
        /// </summary>
        public static bool AddIdToListWithResult(List<int> list, int Id)
        {
            if (list != null)
            {
                if (!list.Contains(Id))
                {
                    list.Add(Id);
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public static void RemoveIdFromList(List<int> list, int Id)
        {
            if (list != null)
            {
                // List.Remove drops only the first occurrence and ignores an id that is not there.
                list.Remove(Id);
            }
        }
        public static void ClearList(List<int> list)
        {
            if (list != null)
            {
                list.Clear();
            }
        }

        public static string GetListOfApplicationNamesAsString(List<int> appIdList, GcAnalyzer analyzer)
        {
            if(analyzer == null)
            {
                return "UNABLE";
            }
            if (appIdList != null && appIdList.Count > 0)
            {
                GcApplication app = null;

                StringBuilder sb = new StringBuilder("");

                // A comma follows each resolved name except at the last index, so ids resolving to
                // "A" and "B" give "A,B".
                for (int index = 0; index < appIdList.Count; index++)
                {
                    app = analyzer.GetApplicationById(appIdList[index]);
                    if (app != null)
                    {
                        sb.Append(app.Name);
                        if (index < appIdList.Count - 1)
                        {
                            sb.Append(",");
                        }
                    }
                    else
                    {
                        // An id the analyzer cannot resolve adds this marker in place of a name,
                        // with no comma after it.
                        sb.Append("(Error:app==null)");
                    }
                }
                return sb.ToString();
            }
            return "";

        }
        
        /// <summary>
        /// Walks the list like the names version but writes each resolved application's own Id;
        /// unresolved ids still produce the error marker.
        /// </summary>
        public static string GetListOfApplicationIdsAsString(List<int> appIdList, GcAnalyzer analyzer)
        {
            if (analyzer == null)
            {
                return "UNABLE";
            }
            
            if (appIdList != null && appIdList.Count > 0)
            {
                GcApplication app = null;

                StringBuilder sb = new StringBuilder("");

                for (int index = 0; index < appIdList.Count; index++)
                {
                    app = analyzer.GetApplicationById(appIdList[index]);
                    if (app != null)
                    {
                        sb.Append(app.Id.ToString());
                        if (index < appIdList.Count - 1)
                        {
                            sb.Append(",");
                        }
                    }
                    else
                    {
                        sb.Append("(Error:app==null)");
                    }
                }
                return sb.ToString();
            }
            return "";
        }
        
    }
}
